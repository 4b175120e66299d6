/// <summary>Application flags.</summary>
public static class ApplicationConfig
{
    public static bool isTestApp = false;
    public static bool hasNewAppVersion = false;
    /// <summary>Address the APM reports are posted to; empty: reports are only logged.</summary>
    public static string apmUrl = "";
}
