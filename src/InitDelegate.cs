/// <summary>
/// Called when an outside service has started.
/// </summary>
public delegate void InitDelegate();
