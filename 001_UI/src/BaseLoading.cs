using UnityEngine;
using UnityEngine.UI;

/// <summary>Base of the loading views: a title (a format with {0} for the percentage), a sub-title and a bar.</summary>
public class BaseLoading : MonoBehaviour
{
    protected PropsProxy proxy;
    protected float mProgress;
    protected string _mainText = "";
    protected Text mainTitle;
    protected Text subTitle;
    protected Image bar;

    protected virtual void Awake()
    {
        proxy = GetComponent<PropsProxy>();
        mainTitle = proxy.Get<Text>("mainTitle");
        subTitle = proxy.Get<Text>("subTitle");
        bar = proxy.Get<Image>("bar");
    }

    /// <summary>0 to 1: fills the bar by x scale and the title's {0} with the percentage.</summary>
    public virtual float progress
    {
        get { return mProgress; }
        set
        {
            mProgress = value;
            mainTitle.text = string.Format(_mainText, Mathf.FloorToInt(value * 100));
            bar.rectTransform.localScale = new Vector3(value, 1, 1);
        }
    }

    /// <summary>Shows the view with these texts and progress.</summary>
    public void Display(string mainText, string subText = null, float progress = 0)
    {
        GameUtility.SetActiveSelf(gameObject, true);
        _mainText = mainText;
        subTitle.text = subText;
        this.progress = progress;
    }
}
