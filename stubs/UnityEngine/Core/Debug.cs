// Stand-in for Unity's Debug: logs to the console; DrawLine records the line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Logging to the console.</summary>
    public class Debug
    {
        internal static readonly List<(Vector3 start, Vector3 end, Color color, float duration)> s_Lines = new List<(Vector3, Vector3, Color, float)>();

        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }

        /// <summary>Records a line (nothing is drawn).</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
            s_Lines.Add((start, end, color, duration));
        }
    }
}
