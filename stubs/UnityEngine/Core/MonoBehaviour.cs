// Stand-in for Unity's MonoBehaviour: base of game scripts; runs coroutines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base class of scripts; receives messages and runs coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs routine now up to its first yield, then once a frame as its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.m_Running)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.s_Coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.s_Coroutines)
            {
                if (co.m_Owner == this)
                {
                    co.m_Done = true;
                }
            }
        }
    }
}
