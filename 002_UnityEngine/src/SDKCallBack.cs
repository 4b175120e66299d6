/// <summary>Receives the native SDK's callbacks.</summary>
public class SDKCallBack
{
    public delegate void OnSDKCall(string p0, string p1);

    public static SDKCallBack instance;
    public bool allowHandleSDKInitFailure;
}
