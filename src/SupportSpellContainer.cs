using UnityEngine;

/// <summary>
/// The fight screen's holder of support spells (none in this version).
/// </summary>
public class SupportSpellContainer : MonoBehaviour
{
}
