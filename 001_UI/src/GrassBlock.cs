using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One grid cell of InteractGrass holding the sprites inside it.
/// </summary>
public class GrassBlock
{
    public List<GrassSprite> content = new List<GrassSprite>();
    public float lerp;
    public bool hasPower;

    public GrassBlock(int x, int y, int width)
    {
    }

    public void AddGrass(GrassSprite sprite)
    {
    }

    public void CheckForce(int range, Vector2 pos, float power, int width, int height, float lerp, List<GrassBlock> grassList, List<GrassBlock> movedList, Vector3 moveDir, Vector3 localPos)
    {
    }

    public int CheckDelete(float range, Vector2 pos, int width, int height, List<GrassBlock> grassList)
    {
        return 0;
    }
}
