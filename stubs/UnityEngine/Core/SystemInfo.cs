// Stand-in for Unity's SystemInfo: facts about the machine running the program.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    /// <summary>Operating system and memory of this machine.</summary>
    public sealed class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        /// <summary>Memory in megabytes.</summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }
}
