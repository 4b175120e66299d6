using System.Collections.Generic;

/// <summary>Static pool of reusable T objects.</summary>
public static class PoolManager<T> where T : class, new()
{
    private static readonly Stack<T> s_Pool = new Stack<T>();

    /// <summary>A pooled object, or a new one when the pool is empty.</summary>
    public static T Get()
    {
        return s_Pool.Count > 0 ? s_Pool.Pop() : new T();
    }

    /// <summary>Puts obj back into the pool.</summary>
    public static void Release(T obj)
    {
        s_Pool.Push(obj);
    }
}
