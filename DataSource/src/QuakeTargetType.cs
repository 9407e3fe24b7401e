/// <summary>
/// Choice of quake target: the main camera (0) or a custom target (1).
/// </summary>
public enum QuakeTargetType
{
    MainCamera = 0,
    Custom = 1,
}
