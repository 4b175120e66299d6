/*
 * Drives the startup loading screen: one static instance is shown by Show in one of three layouts,
 * fed through SetProgress and hidden by Close. In mode 0 progress goes to the base loading
 * display, while mode 1 writes a percentage into mainTitle1 and stretches bar1. The screen also
 * hosts a hidden debug switch whose state persists in PlayerPrefs under "openDebugScreen" and is
 * restored into BaseLogger.openDebugger on Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGameLoading : BaseLoading 
{
	public Text mainTitle1;
	public Image bar1;
	public GameObject LoadingBG;
	public GameObject LoadingBG1;
	public GameObject bgImageGo;

    private GUIChangeSpriteImage dynamicImage;

	private Button btn_debug1;
	private Button btn_debug2;

	private int mShowMode;

	private static UIGameLoading instance;

	protected override void Awake()
	{
		// base.Awake runs before the lookups below, which read the inherited proxy field.
		base.Awake();
		instance = this;
		mainTitle1 = proxy.Get<Text>("mainTitle1");
		bar1 = proxy.Get<Image>("bar1");
		LoadingBG = proxy.GetGameObject("LoadingBG");
		LoadingBG1 = proxy.GetGameObject("LoadingBG1");
		bgImageGo = proxy.GetGameObject("BG");
		btn_debug1 = proxy.Get<Button>("Btn_debug1");
		btn_debug2 = proxy.Get<Button>("Btn_debug2");

        dynamicImage = bgImageGo.GetComponent<GUIChangeSpriteImage>();
		GameUtility.SetActiveSelf(LoadingBG1, false);

        btn_debug1.onClick.AddListener(OnDebug1Click);
        btn_debug2.onClick.AddListener(OnDebug2Click);

		if (PlayerPrefs.GetString("openDebugScreen", "false").Equals("true"))
		{
			BaseLogger.openDebugger = true;
		}
		else
		{
			BaseLogger.openDebugger = false;
		}
	}

	public void LoadBG(string path)
    {
        // A null or empty path falls back to the "loadingBG" sprite.
        if (string.IsNullOrEmpty(path))
		{
            dynamicImage.SetSprite("loadingBG");
            return;
		}
		
		dynamicImage.SetSprite(path);
	}

	/*
     * 
     * 此处的操作是为了debug方便
     * 快速点击启动界面 
     * 
     * Btn_debug1 三次
     * Btn_debug2 一次
     * 
     * 就可以切换查看debug界面 再操作此顺序则会关闭debug界面
     * 
     * 此操作会把数据存储在本地 以保证下次重启游戏还可以打开debug界面
     * 
     */

	private int debug1Cnt = 0;
	private int debug2Cnt = 0;

	private int needCnt = 2;

	private float ticker = 0;
	private float checkTime = 2;


	void Update()
	{
		// Taps count only within a window of checkTime seconds (2); once ticker passes it, the
		// counters reset, so the sequence must finish inside one window. Counts must match
		// exactly: four taps on the first button never match before the next reset.
		if (ticker <= checkTime)
		{
			ticker += Time.deltaTime;
			if (debug1Cnt == 3 && debug2Cnt == 1)
			{
				// The switch flips the stored value rather than the current flag, and it is saved
				// so that the next launch restores it in Awake.
				if (PlayerPrefs.GetString("openDebugScreen", "false").Equals("false"))
				{
					BaseLogger.openDebugger = true;
					PlayerPrefs.SetString("openDebugScreen", "true");
				}
				else
				{
					BaseLogger.openDebugger = false;
					PlayerPrefs.SetString("openDebugScreen", "false");
				}
				InitDebugCnt();
			}
		}
		else
		{
			InitDebugCnt();
		}
	}

	public void InitDebugCnt()
	{
		debug1Cnt = 0;
		debug2Cnt = 0;
		ticker = 0;
	}

	protected void OnDestroy()
	{
		instance = null;
	}

	public int showMode
	{
		set
		{
			mShowMode = value;
			// Mode 0 shows LoadingBG and the background, mode 1 swaps LoadingBG for LoadingBG1,
			// and any other value hides all three.
			if (mShowMode == 0)
			{
				GameUtility.SetActiveSelf(LoadingBG1, false);
                GameUtility.SetActiveSelf(LoadingBG, true);
                GameUtility.SetActiveSelf(bgImageGo, true);
			}
			else if (mShowMode == 1)
			{
				GameUtility.SetActiveSelf(LoadingBG1, true);
				GameUtility.SetActiveSelf(LoadingBG, false);
                GameUtility.SetActiveSelf(bgImageGo, true);
			}
			else
			{
				GameUtility.SetActiveSelf(LoadingBG1, false);
				GameUtility.SetActiveSelf(LoadingBG, false);
                GameUtility.SetActiveSelf(bgImageGo, false);
			}
		}

		get
		{
			return mShowMode;
		}
	}

	public override float progress
	{
		get
		{
			return base.progress;
		}
		set
		{
			// The stored value is clamped to at least 0.01, but mode 0 still receives the
			// unclamped value. In mode 1, 0.456 puts 45 into the {0} slot and scales bar1 to 0.456
			// in x.
			mProgress = Mathf.Max(0.01f, value);
            if(showMode == 0)
            {
                base.progress = value;
            }
            else if(showMode == 1)
            {
                if(mainTitle1 != null)
                {
                    mainTitle1.text = string.Format(_mainText, Mathf.FloorToInt(mProgress * 100));
                }
                bar1.rectTransform.localScale = new Vector3(mProgress, 1, 1);
            }
		}
	}

	public static void Show(string loadingText = "正在初始化游戏{0}%", int mode = 0, string bgPath=null)
	{
		if (instance != null)
		{
			// The background and the debug counters reset only when the screen was hidden, so
			// calling Show again while visible keeps the current image.
			if (!instance.gameObject.activeSelf)
			{
				instance.LoadBG(bgPath);
				instance.InitDebugCnt();
			}
			instance.showMode = mode;
			instance.Display(loadingText);
		}
	}

	public static void SetProgress(float progress)
	{
		if (instance)
		{
			instance.progress = progress;
		}
	}

	public static void Close()
	{
		GameUtility.SetActive(instance.gameObject, false);
	}

	private void OnDebug1Click()
	{
		debug1Cnt++;
	}

	private void OnDebug2Click()
	{
		debug2Cnt++;
	}
}
