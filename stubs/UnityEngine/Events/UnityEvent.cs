// Stand-in for Unity's UnityEvent: an event without arguments.
namespace UnityEngine.Events
{
    /// <summary>An event with no argument.</summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        /// <summary>Calls every listener in the order they were added.</summary>
        public void Invoke()
        {
            foreach (var call in GetCalls())
            {
                ((UnityAction)call)();
            }
        }
    }
}
