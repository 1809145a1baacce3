using UnityEngine;

/// <summary>
/// Structure to have the couple caracteristic/value
/// </summary>
public class CaractValue
{
  /// <summary>
  /// Pairs a characteristic name with its integer value.
  /// </summary>
  public string caract;
  public int value;

  public CaractValue(string caract, int value)
  {
    this.caract = caract;
    this.value = value;
  }
}
