/// <summary>
/// Body part types (int constants, compared with int bodyType).
/// </summary>
public class EM_BODYPART
{
    public const int BODY = 0;
    public const int WEAPON = 1;
}
