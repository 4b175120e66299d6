/// <summary>Application flags.</summary>
public static class ApplicationConfig
{
    public static bool isTestApp = false;
    public static bool hasNewAppVersion = false;
}
