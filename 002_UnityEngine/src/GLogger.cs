/*
 * Each call is kept only if its level has a bit set in BaseLogger.currentLogLevels. Calls that
 * pass go to Unity's console at the matching severity: Info as a log, Error as an error, Exception
 * as an exception.
 */
using System;

/// <summary>Game logger: drops levels not in BaseLogger.currentLogLevels, writes through UnityEngine.Debug.</summary>
public static class GLogger
{
    public static void Info(string format, params object[] args)
    {
        if (IsOn(LogLevel.Info))
        {
            UnityEngine.Debug.Log(Format(format, args));
        }
    }

    public static void Error(string format, params object[] args)
    {
        if (IsOn(LogLevel.Error))
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }
    }

    public static void Exception(Exception e)
    {
        if (IsOn(LogLevel.Exception))
        {
            UnityEngine.Debug.LogException(e);
        }
    }

    private static bool IsOn(LogLevel level)
    {
        return (BaseLogger.currentLogLevels & level) != 0;
    }

    private static string Format(string format, object[] args)
    {
        // With no arguments the text is logged unchanged, so braces in a plain message cannot make
        // string.Format throw; for example, Info("a {b}") prints a {b}.
        return args == null || args.Length == 0 ? format : string.Format(format, args);
    }
}
