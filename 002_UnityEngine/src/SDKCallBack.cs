using UnityEngine;

/// <summary>Receives the native SDK's callbacks.</summary>
public class SDKCallBack : MonoBehaviour
{
    public delegate void OnSDKCall(string p0, string p1);

    public static SDKCallBack instance;
    /// <summary>Whether an SDK init failure may be handled (once the root UI can show it).</summary>
    public bool allowHandleSDKInitFailure;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
