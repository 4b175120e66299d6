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
    private int m_X;
    private int m_Y;

    public GrassBlock(int x, int y, int width)
    {
        m_X = x;
        m_Y = y;
    }

    public void AddGrass(GrassSprite sprite)
    {
        content.Add(sprite);
    }

    /// <summary>
    /// Pushes the blades of the cells within range cells along moveDir: power / (1 + distance to pos);
    /// each cell pushed anew goes once into movedList.
    /// </summary>
    public void CheckForce(int range, Vector2 pos, float power, int width, int height, float lerp, List<GrassBlock> grassList, List<GrassBlock> movedList, Vector3 moveDir, Vector3 localPos)
    {
        Vector2 dir = new Vector2(moveDir.x, moveDir.z).normalized;
        foreach (GrassBlock block in Around(range, width, height, grassList))
        {
            foreach (GrassSprite sprite in block.content)
            {
                sprite.forceDir += dir * (power / (1f + Vector2.Distance(sprite.flatPos, pos)));
                sprite.end = false;
            }
            block.lerp = lerp;
            if (!block.hasPower)
            {
                block.hasPower = true;
                movedList.Add(block);
            }
        }
    }

    /// <summary>Removes the blades within range of pos from this cell and its eight neighbours; returns how many.</summary>
    public int CheckDelete(float range, Vector2 pos, int width, int height, List<GrassBlock> grassList)
    {
        int removed = 0;
        foreach (GrassBlock block in Around(1, width, height, grassList))
        {
            removed += block.content.RemoveAll(s => Vector2.Distance(s.flatPos, pos) <= range);
        }
        return removed;
    }

    // The cells within cells of this one, inside the field.
    private IEnumerable<GrassBlock> Around(int cells, int width, int height, List<GrassBlock> grassList)
    {
        for (int y = System.Math.Max(0, m_Y - cells); y <= System.Math.Min(height - 1, m_Y + cells); y++)
        {
            for (int x = System.Math.Max(0, m_X - cells); x <= System.Math.Min(width - 1, m_X + cells); x++)
            {
                yield return grassList[y * width + x];
            }
        }
    }
}
