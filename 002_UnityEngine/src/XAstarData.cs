using UnityEngine;

/// <summary>
/// A scene's pathfinding grid as read from its bytes. Format (little-endian):
/// int numCols, int numRows, float cellSize, float startX, float startZ, float defaultHeight,
/// then numCols * numRows nodes row by row (z outer, x inner), each a byte of flags
/// (1 walkable, 2 PK, 4 safe, 8 safe for players only) and a float ground height.
/// </summary>
public class XAstarData
{
    public int numCols;
    public int numRows;
    public float cellSize;
    public Vector2 startPosition;
    public float defaultHeight;
    public XNode[] nodes;

    public void read(ByteArrayEx bytes)
    {
        numCols = bytes.readInt();
        numRows = bytes.readInt();
        cellSize = bytes.readFloat();
        startPosition = new Vector2(bytes.readFloat(), bytes.readFloat());
        defaultHeight = bytes.readFloat();
        nodes = new XNode[numCols * numRows];
        for (int i = 0; i < nodes.Length; i++)
        {
            int flags = bytes.readByte();
            var node = new XNode();
            node.walkable = (flags & 1) != 0;
            node.isPK = (flags & 2) != 0;
            node.isSecurity = (flags & 4) != 0;
            node.isOnlyPlayerSecurity = (flags & 8) != 0;
            node.yCoord = bytes.readFloat();
            node.position = new Vector3(startPosition.x + (i % numCols + 0.5f) * cellSize, node.yCoord, startPosition.y + (i / numCols + 0.5f) * cellSize);
            nodes[i] = node;
        }
    }
}
