/// <summary>Holds the game's config files.</summary>
public class ConfigManager : Singleton<ConfigManager>
{
    public void Init()
    {
    }

    public byte[] GetBytes(string name, bool isText)
    {
        return null;
    }
}
