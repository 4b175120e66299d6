/// <summary>
/// Ghost-shadow afterimages of units.
/// </summary>
public class GhostItem
{
    public static void ClearAll()
    {
    }
}
