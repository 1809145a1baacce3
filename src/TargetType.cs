/// <summary>
/// How a fighter is aimed at by the selected spell: not at all, alone, or with the others marked.
/// </summary>
public enum TargetType
{
    NO_TARGET,
    SINGLE_TARGET,
    MULTI_TARGET
}
