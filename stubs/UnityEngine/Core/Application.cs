// Stand-in for Unity's Application: paths next to the program, low-memory event and Quit.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Run-time data about the application.</summary>
    public class Application
    {
        public delegate void LowMemoryCallback();

        /// <summary>Raised on the OS's low-memory warning (Engine.LowMemory).</summary>
        public static event LowMemoryCallback lowMemory;

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string streamingAssetsPath { get { return s_StreamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets"); } }

        /// <summary>A writable folder kept between runs (created on first use).</summary>
        public static string persistentDataPath { get { return Directory.CreateDirectory(s_PersistentDataPath ?? Path.Combine(dataPath, "PersistentData")).FullName; } }

        static string s_StreamingAssetsPath, s_PersistentDataPath;

        /// <summary>Host API (stand-in only): other folders for streamingAssetsPath and persistentDataPath (null: the default) until Engine.Clear.</summary>
        public static void SetPaths(string streamingAssets, string persistentData)
        {
            s_StreamingAssetsPath = streamingAssets;
            s_PersistentDataPath = persistentData;
        }

        /// <summary>Quits at the end of the current frame.</summary>
        public static void Quit()
        {
            Engine.s_QuitRequested = true;
        }

        internal static void RaiseLowMemory()
        {
            lowMemory?.Invoke();
        }

        internal static void Reset()
        {
            lowMemory = null;
            SetPaths(null, null);
        }
    }
}
