/// <summary>
/// Two-value enum, Main then Level, numbered 0 and 1 by default.
/// </summary>
public enum UIRootType
{
    Main,
    Level,
}
