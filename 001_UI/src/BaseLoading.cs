using UnityEngine;

/// <summary>Base of the loading views: text and progress.</summary>
public class BaseLoading : MonoBehaviour
{
    protected PropsProxy proxy;
    protected float mProgress;
    protected string _mainText;

    protected virtual void Awake()
    {
    }

    public virtual float progress
    {
        get { return mProgress; }
        set { mProgress = value; }
    }

    public void Display(string mainText, string subText = null, float progress = 0)
    {
    }
}
