// Stand-in for Unity's Coroutine: a running IEnumerator of a MonoBehaviour, with nested routines run to their end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Handle of a routine started with StartCoroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal bool m_Done;
        object m_Wait;
        int m_WaitFrame;
        float m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Add(routine);
        }

        internal bool IsReady()
        {
            if (m_Wait is Coroutine co)
            {
                return co.m_Done;
            }
            if (m_Wait is AsyncOperation op)
            {
                return op.isDone;
            }
            if (Time.frameCount <= m_WaitFrame)
            {
                return false;
            }
            return !(m_Wait is WaitForSeconds) || Time.time >= m_WaitUntil;
        }

        // Runs until the next yield that waits; a yielded IEnumerator runs nested, in place.
        internal void Advance()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    Finish();
                    return;
                }
                IEnumerator top = m_Stack[m_Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (!moved)
                {
                    m_Stack.RemoveAt(m_Stack.Count - 1);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Add(nested);
                    continue;
                }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    m_WaitUntil = Time.time + w.m_Seconds;
                }
                return;
            }
        }

        // Ends this routine; routines that yielded it resume now.
        void Finish()
        {
            m_Done = true;
            foreach (Coroutine co in Engine.s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.m_Wait == this)
                {
                    co.Advance();
                }
            }
        }
    }
}
