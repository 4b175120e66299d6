/*
 * Shows one shared alert panel with a title, a message, up to two action buttons, a close button
 * and an optional "no remind" toggle, then reports how it was closed. Awake registers the single
 * static instance, wires the three buttons and hides the panel. The static Alert forwards to
 * InnerAlert, which fills in and lays out the panel. Every button click ends in OnAlertClose,
 * which hides the panel and calls the stored handler with the button flag, the caller's args and
 * the toggle state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIAlert : MonoBehaviour {

	public delegate void CloseHandler(int flag, object args, bool isTogOn);

	/// <summary>
	/// Button flags are single bits (OK 1, CANCEL 2, CLOSE 4) and are OR-ed into the buttons
	/// argument; e.g. OK | CLOSE = 5 shows a centered OK button plus the close button.
	/// </summary>
	public static int OK = 1<<0;
	public static int CANCEL = 1<<1;
	public static int CLOSE = 1<<2;
	protected int mButtons = OK | CANCEL;
	public RectTransform okButton;
	public RectTransform cancelButton;
	protected Text mOkButtonText;
	protected Text mCancelButtonText;
	public Text titleText;
	public Text contentText;
	public Image modelImage;
	public RectTransform closeButton;
	public RectTransform noRemindToggle;
	public Text togLabel;

	protected bool mModel;
	protected string mOKLabel;
	protected string mCancelLabel;
	protected CloseHandler mCloseHandler;
	protected object margs;

	public static UIAlert instance;

	void Awake()
	{
		instance = this;
		var proxy = GetComponent<PropsProxy>();
		okButton = proxy.Get<RectTransform>("OKButton");
		cancelButton = proxy.Get<RectTransform>("CancelButton");
		closeButton = proxy.Get<RectTransform>("Btn_Close");
		titleText = proxy.Get<Text>("Title");
		contentText = proxy.Get<Text>("Content");
		modelImage = proxy.Get<Image>("AlertPanel");
		noRemindToggle = proxy.Get<RectTransform>("Tog_NoRemindToggle");
		togLabel = proxy.Get<Text>("Txt_TogLabel");
		okButton.GetComponent<Button>().AddListener(OnButtonOKClick);
		cancelButton.GetComponent<Button>().AddListener(OnButtonCancelClick);
		closeButton.GetComponent<Button>().AddListener(OnButtonCloseClick);
		mOkButtonText = okButton.GetComponentInChildren<Text>();
		mCancelButtonText = cancelButton.GetComponentInChildren<Text>();
		// The panel starts hidden and appears only when InnerAlert reactivates it.
		GameUtility.SetActiveSelf(gameObject, false); 
	}

    public void OnDestroy()
    {
        instance = null;
        mCloseHandler = null;
        noRemindToggle.GetComponent<Toggle>().onValueChanged = null;
    }

	/// <summary>
	/// Listeners pile up on each call; OnAlertClose removes them all.
	/// </summary>
	public void SetToggle(bool selected, UnityEngine.Events.UnityAction<bool> onToggleChange)
	{
		Toggle toggle = noRemindToggle.GetComponent<Toggle>();
		if (toggle != null)
		{
			toggle.isOn = selected;
			toggle.onValueChanged.AddListener(onToggleChange);
		}
	}

	protected void OnButtonCancelClick()
	{
		OnAlertClose(UIAlert.CANCEL);
	}

	protected void OnButtonOKClick()
	{
		OnAlertClose(UIAlert.OK);
	}

	protected void OnButtonCloseClick()
	{
		OnAlertClose(UIAlert.CLOSE);
	}

	protected void Reset()
	{
	}

	public void SetLabels(string oklabel, string cancellabel)
	{
		mOKLabel = oklabel;
		mCancelLabel = cancellabel;
	}

	/// <summary>
	/// Each call overwrites the stored handler and args, so a second alert opened before the first
	/// closes replaces it, and the first handler is never called.
	/// </summary>
	protected void InnerAlert(string msg, string title, int buttons, CloseHandler closeHandler, string okLabel="确定", string cancelLabel="取消", object args = null, bool model = true, string togText="")
	{
		GameUtility.SetActiveSelf(gameObject, true);
		mOkButtonText.text = okLabel;
		mCancelButtonText.text = cancelLabel;
		titleText.text = title;
		contentText.text = msg;
		mCloseHandler = closeHandler;
		margs = args;
		mButtons = buttons;
		mModel = model;
		modelImage.enabled = model;
		// An empty togText hides the toggle; any other text shows it with that label.
		if (togText == "")
		{
			GameUtility.SetActiveSelf(noRemindToggle.gameObject, false);
		}
		else
		{
			GameUtility.SetActiveSelf(noRemindToggle.gameObject, true);
			togLabel.text = togText;
		}
		// With both OK and CANCEL set, OK sits at x +120 and Cancel at x -120; with only one set,
		// that button is centered at x 0. The y position is kept each time.
		if((mButtons & OK)==OK && (mButtons & CANCEL)==CANCEL)
		{
			GameUtility.SetActiveSelf(okButton.gameObject, true);
			GameUtility.SetActiveSelf(cancelButton.gameObject, true);
			okButton.anchoredPosition = new Vector2(120,  okButton.anchoredPosition.y);
			cancelButton.anchoredPosition = new Vector2(-120, cancelButton.anchoredPosition.y);
		} 
		else if((mButtons & OK)==OK) 
		{
			GameUtility.SetActiveSelf(okButton.gameObject, true);
			GameUtility.SetActiveSelf(cancelButton.gameObject, false);
			okButton.anchoredPosition = new Vector2(0,  okButton.anchoredPosition.y);
		}
		else if((mButtons & CANCEL)==CANCEL) 
		{
			GameUtility.SetActiveSelf(okButton.gameObject, false);
			GameUtility.SetActiveSelf(cancelButton.gameObject, true);
			cancelButton.anchoredPosition = new Vector2(0,  cancelButton.anchoredPosition.y);
		}

		if ((mButtons & CLOSE) == CLOSE) 
		{
			GameUtility.SetActiveSelf(closeButton.gameObject, true);
		} 
		else 
		{
			GameUtility.SetActiveSelf(closeButton.gameObject, false);
		}

		// Moving the panel to the last sibling draws it above the other children of its parent.
		instance.transform.SetAsLastSibling();
	}

	protected void OnAlertClose(int buttonFlag)
	{
		// The panel is hidden before the handler runs, so a handler that opens a new alert through
		// Alert leaves that alert visible.
		GameUtility.SetActiveSelf(gameObject, false);
		Toggle toggle = noRemindToggle.GetComponent<Toggle>();
		toggle.onValueChanged.RemoveAllListeners();
		if(mCloseHandler!=null)
		{
			// The field is cleared before the call so a handler that opens another alert keeps its
			// new handler.
			CloseHandler handler = mCloseHandler;
			mCloseHandler = null;
            handler(buttonFlag, margs, toggle.isOn);
		}
	}

	/// <summary>
	/// Needs instance, which is set only once Awake has run on the panel; UIRoot.InitComponent
	/// triggers that.
	/// </summary>
	public static void Alert(string msg, string title, int buttons, CloseHandler closeHandler, string okLabel = "确定", string cancelLabel = "取消", object args = null, bool model = true, string togText="")
	{
		instance.InnerAlert(msg, title, buttons, closeHandler, okLabel, cancelLabel, args, model, togText);
	}

}
