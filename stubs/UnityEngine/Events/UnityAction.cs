// Stand-in for Unity's UnityAction delegates: the callbacks of UnityEvents.
namespace UnityEngine.Events
{
    /// <summary>A callback with no argument.</summary>
    public delegate void UnityAction();

    /// <summary>A callback with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
