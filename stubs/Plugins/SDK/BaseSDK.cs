// Stand-in for the native platform SDK bridge: there is no native SDK here, so calls return empty results.
/// <summary>Calls into the native platform SDK.</summary>
public class BaseSDK
{
    public static BaseSDK Instance { get; } = new BaseSDK();

    /// <summary>Result of a native SDK method; "" without a native SDK.</summary>
    public string CallReturnString(string method)
    {
        return "";
    }
}
