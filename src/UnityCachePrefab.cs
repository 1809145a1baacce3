using UnityEngine;

/// <summary>
/// Object of the splash screen holding preloaded prefabs; reachable from every scene through instance.
/// </summary>
public class UnityCachePrefab : MonoBehaviour {

    public static UnityCachePrefab instance;
}
