using System;

/// <summary>Log levels as flags; BaseLogger.currentLogLevels holds the enabled ones.</summary>
[Flags]
public enum LogLevel
{
    Debug = 1,
    Info = 2,
    Warning = 4,
    Error = 8,
    Exception = 16,
    All = 255,
}
