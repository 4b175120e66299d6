using System;
using System.Threading;

/// <summary>Thread helper.</summary>
public static class Loom
{
    /// <summary>Runs a on a thread-pool thread.</summary>
    public static void RunAsync(Action a)
    {
        ThreadPool.QueueUserWorkItem(_ => a());
    }
}
