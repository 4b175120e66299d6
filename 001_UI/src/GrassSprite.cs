using UnityEngine;

/// <summary>
/// A live grass sprite: its data plus the force that bends it.
/// </summary>
public class GrassSprite
{
    public GrassData data;
    public Vector2 flatPos;
    public Vector2 forceDir;
    public Vector2 forceDirVar;
    public float timer;
    public bool end;
}
