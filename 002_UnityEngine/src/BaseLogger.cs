/// <summary>Logger settings shared by GLogger.</summary>
public class BaseLogger
{
    /// <summary>Levels that GLogger writes out.</summary>
    public static LogLevel currentLogLevels = LogLevel.All;
    /// <summary>Whether the on-screen debugger is switched on.</summary>
    public static bool openDebugger;
}
