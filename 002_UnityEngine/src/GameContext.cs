using System;
using UnityEngine;

/// <summary>Global game state.</summary>
public static class GameContext
{
    public delegate void OnScreenResize();

    /// <summary>The object that carries GameMain.</summary>
    public static GameObject root;

    public static bool Is64Bit()
    {
        return Environment.Is64BitProcess;
    }
}
