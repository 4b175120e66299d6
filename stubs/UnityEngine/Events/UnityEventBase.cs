// Stand-in for Unity's UnityEventBase: the listener list shared by all UnityEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Holds the runtime listeners of an event.</summary>
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            m_Calls.Remove(call);
        }

        /// <summary>A copy, so a listener may add or remove listeners while the event runs.</summary>
        internal Delegate[] GetCalls()
        {
            return m_Calls.ToArray();
        }

        /// <summary>Removes every listener.</summary>
        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }
    }
}
