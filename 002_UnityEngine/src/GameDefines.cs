/// <summary>Compile symbols as constants.</summary>
public static class GameDefines
{
#if UNITY_IOS
    public const bool UNITY_IOS = true;
#else
    public const bool UNITY_IOS = false;
#endif
#if UNITY_IPHONE
    public const bool UNITY_IPHONE = true;
#else
    public const bool UNITY_IPHONE = false;
#endif
}
