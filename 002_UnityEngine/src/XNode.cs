using UnityEngine;

/// <summary>
/// One cell of the pathfinding grid.
/// </summary>
public class XNode
{
    public Vector3 position;
    public bool walkable;
    public int dynamicSetCount;
    public bool isPK;
    public bool isSecurity;
    public bool isOnlyPlayerSecurity;
    public float yCoord;
}
