/// <summary>The update screen shown before the root UI exists.</summary>
public class GameUpdateUI : Singleton<GameUpdateUI>
{
    public BaseLoading loading;
}
