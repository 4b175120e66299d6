// Stand-in for Unity's AsyncOperation: work that completes at the start of a later frame.
using System;

namespace UnityEngine
{
    /// <summary>An operation finished by the engine on the next frame; yielding it waits until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Finish;
        bool m_IsDone;
        float m_Progress;

        internal AsyncOperation(Action finish)
        {
            m_Finish = finish;
            Engine.s_Operations.Add(this);
        }

        public bool isDone { get { return m_IsDone; } }

        public float progress { get { return m_Progress; } }

        // Returns true once finished.
        internal bool Update()
        {
            if (!m_IsDone)
            {
                m_Finish?.Invoke();
                m_Progress = 1f;
                m_IsDone = true;
            }
            return true;
        }
    }
}
