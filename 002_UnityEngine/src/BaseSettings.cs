using UnityEngine;

/// <summary>Device settings.</summary>
public static class BaseSettings
{
    /// <summary>Total system memory in MB.</summary>
    public static int GetTotalMemory()
    {
        return SystemInfo.systemMemorySize;
    }
}
