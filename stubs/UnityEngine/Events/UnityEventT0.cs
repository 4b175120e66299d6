// Stand-in for Unity's UnityEvent<T0>: an event with one argument.
namespace UnityEngine.Events
{
    /// <summary>An event with one argument.</summary>
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        /// <summary>Calls every listener in the order they were added.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (var call in GetCalls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
