// The host's part of the engine stand-in (not Unity API): runs frames and sends what the OS would.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Drives the stand-in engine: frames, pause, quit, low memory, and a fresh scene.</summary>
    public static class Engine
    {
        internal static readonly List<Transform> s_Roots = new List<Transform>();
        internal static readonly List<Component> s_PendingStart = new List<Component>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        internal static bool s_QuitRequested;

        /// <summary>Runs one frame: time, async operations, Starts, FixedUpdate, Update, coroutines, LateUpdate, destroys.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (AsyncOperation op in s_Operations.ToArray())
            {
                if (op.Update())
                {
                    s_Operations.Remove(op);
                }
            }
            while (s_PendingStart.Count > 0)
            {
                Component[] starts = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (Component c in starts)
                {
                    if (c.m_Live && !c.m_Started && !c.m_Destroyed)
                    {
                        c.m_Started = true;
                        Messages.Send(c, "Start");
                    }
                }
            }
            SendToStarted("FixedUpdate");
            SendToStarted("Update");
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.IsReady())
                {
                    co.Advance();
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
            SendToStarted("LateUpdate");
            while (s_PendingDestroy.Count > 0)
            {
                Object[] list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in list)
                {
                    Object.DestroyImmediate(o);
                }
            }
            if (s_QuitRequested)
            {
                Quit();
            }
        }

        static void SendToStarted(string message)
        {
            foreach (Component c in LiveComponents())
            {
                if (c.m_Live && c.m_Started)
                {
                    Messages.Send(c, message);
                }
            }
        }

        // Enabled components of running scene objects, in hierarchy order.
        static List<Component> LiveComponents()
        {
            var list = new List<Component>();
            foreach (Transform root in s_Roots)
            {
                Collect(root, list);
            }
            return list;
        }

        static void Collect(Transform t, List<Component> list)
        {
            if (t.gameObject.m_Running)
            {
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c.m_Live)
                    {
                        list.Add(c);
                    }
                }
                foreach (Transform child in t.m_Children)
                {
                    Collect(child, list);
                }
            }
        }

        /// <summary>Sends OnApplicationPause(paused) as the OS does when the app goes to or leaves the background.</summary>
        public static void Pause(bool paused)
        {
            foreach (Component c in LiveComponents())
            {
                Messages.Send(c, "OnApplicationPause", paused);
            }
        }

        /// <summary>Quits: OnApplicationQuit to every running script, then every object is destroyed.</summary>
        public static void Quit()
        {
            s_QuitRequested = false;
            foreach (Component c in LiveComponents())
            {
                Messages.Send(c, "OnApplicationQuit");
            }
            DestroyAll();
        }

        /// <summary>Raises Application.lowMemory as the OS's memory warning does.</summary>
        public static void LowMemory()
        {
            Application.RaiseLowMemory();
        }

        /// <summary>Destroys every object and resets time, coroutines, operations and loaded bundles: a fresh scene.</summary>
        public static void Clear()
        {
            DestroyAll();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
            s_Coroutines.Clear();
            s_Operations.Clear();
            s_QuitRequested = false;
            AssetBundle.UnloadAll();
            Resources.s_Cache.Clear();
            Time.Reset();
            Input.Reset();
            Debug.s_Lines.Clear();
            Application.Reset();
            PlayerPrefs.s_Values = null;
        }

        internal static void DestroyAll()
        {
            foreach (Transform root in s_Roots.ToArray())
            {
                root.gameObject.DestroyNow(true);
            }
        }
    }
}
