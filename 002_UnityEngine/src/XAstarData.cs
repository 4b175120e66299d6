/// <summary>
/// A scene's pathfinding grid as read from its bytes.
/// </summary>
public class XAstarData
{
    public void read(ByteArrayEx bytes)
    {
    }
}
