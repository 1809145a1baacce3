/*
 * Holds a width and height pair that compares by value and gives its ratio.
 */
using UnityEngine;

public class ScreenDimensions
{
  public int width;
  public int height;

  public ScreenDimensions(int width, int height)
  {
    this.width = width;
    this.height = height;
  }

  public override bool Equals(object obj)
  {    
    ScreenDimensions other = obj as ScreenDimensions;
    return other != null && other.width == width && other.height == height;
  }

  public override int GetHashCode()
  {
    // Equal sizes always give equal sums, so this agrees with Equals.
    return width + height;
  }

  public float GetRatio()
  {
    return (float)width / (float)height;
  }

}
