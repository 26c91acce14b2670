/// <summary>
/// Reports a fixed version string through a read-only static property.
/// </summary>
public static class VersionInfo
{
    public static string version
    {
        get { return "1.0.7"; }
    }
}
