/*
 * Builds the persistent UI hierarchy once from a prefab and exposes its camera, canvas and layer
 * transforms as static fields. InitRootUI instantiates the prefab and looks up each layer by path.
 * It can swap in a replacement loading screen, and it attaches UIGameLoading, UIWaitLoading and
 * UIAlert to their panels so those classes register their static instances. It then picks the
 * canvas match mode from the screen aspect. The static fields stay null until InitRootUI has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoot 
{
	public static GameObject uiRoot;
	public static Camera uiCamera;
	public static Transform uiCameraTS;

	public static Transform nickLayer;

	public static Transform lowLayer;
	public static RectTransform lowLayerRT;
	public static Transform middleLayer;
	public static RectTransform middleLayerRT;
    public static Transform npcDialogueLayer;
    public static RectTransform npcDialogueLayerRT;
	public static Transform highLayer;
	public static RectTransform highLayerRT;
	public static Transform tipLayer;
	public static RectTransform tipLayerRT;

	public static Transform topLayer;
	public static RectTransform topLayerRT;

	public static Transform storyLayer;
	public static RectTransform storyLayerRT;

    public static Canvas rootCanvas;
    public static CanvasScaler canvasScaler;

	public static GameObject topChatView;

	public static GameObject centerMsgBar;
    public static CanvasScaler hudCanvasScaler;

    public static GameObject replaceLoadingAsset;


	public static void InitRootUI(GameObject mainAsset)
	{
		// Later calls do nothing, so the first mainAsset is the one used, and DontDestroyOnLoad
		// keeps the root alive across scene loads.
		if (uiRoot == null)
		{
			uiRoot = GameObject.Instantiate(mainAsset);
			uiRoot.name = "UIRoot";
			GameObject.DontDestroyOnLoad(uiRoot);
			var proxy = uiRoot.GetComponent<PropsProxy>();
			rootCanvas = uiRoot.transform.Find("Layers").GetComponent<Canvas>();
            canvasScaler = rootCanvas.GetComponent<CanvasScaler>();
			uiCamera = uiRoot.transform.Find("UICamera").GetComponent<Camera>();
			uiCameraTS = uiCamera.transform;
			lowLayer = uiRoot.transform.Find("Layers/LowLayer");
			lowLayerRT = lowLayer.gameObject.GetComponent<RectTransform>();
			// Only the low, middle and NPC dialogue layers get SetCanvasBounds.
			lowLayer.gameObject.AddComponent<SetCanvasBounds>();


			middleLayer = uiRoot.transform.Find("Layers/MiddleLayer");
			middleLayerRT = middleLayer.gameObject.GetComponent<RectTransform>();
			middleLayer.gameObject.AddComponent<SetCanvasBounds>();

            npcDialogueLayer = uiRoot.transform.Find("Layers/NpcDialogueLayer");
            npcDialogueLayerRT = npcDialogueLayer.gameObject.GetComponent<RectTransform>();
            npcDialogueLayer.gameObject.AddComponent<SetCanvasBounds>();

			highLayer = uiRoot.transform.Find("Layers/HighLayer");
			highLayerRT = highLayer.gameObject.GetComponent<RectTransform>();


			tipLayer = uiRoot.transform.Find("Layers/TipLayer");
			tipLayerRT = tipLayer.gameObject.GetComponent<RectTransform>();


			topLayer = uiRoot.transform.Find("Layers/TopLayer");
			topLayerRT = topLayer.gameObject.GetComponent<RectTransform>();

			storyLayer = uiRoot.transform.Find("Layers/StoryLayer");
			storyLayerRT = storyLayer.gameObject.GetComponent<RectTransform>();
            // replaceLoadingAsset must be set before this call. The copy goes under the same
            // parent and takes the old object's name, anchors, position, scale and rotation, and
            // the original is destroyed.
            if (replaceLoadingAsset != null)
            {
                GameObject loadingUI = proxy.GetGameObject("GameLoading");
                if (loadingUI != null)
                {
                    var rt = loadingUI.GetComponent<RectTransform>();
                    var repUI = GameObject.Instantiate(replaceLoadingAsset,loadingUI.transform.parent);
                    repUI.name = loadingUI.name;
                    var repRT = repUI.GetComponent<RectTransform>();
                    repRT.anchorMin = rt.anchorMin;
                    repRT.anchorMax = rt.anchorMax;
                    repRT.anchoredPosition = rt.anchoredPosition;
                    repRT.localScale = rt.localScale;
                    repRT.localEulerAngles = rt.localEulerAngles;
                    GameObject.Destroy(loadingUI);
                    InitComponent<UIGameLoading>(repUI);
                } else {
                    InitComponent<UIGameLoading>(proxy.GetGameObject("GameLoading"));
                }
            } else {
                InitComponent<UIGameLoading>(proxy.GetGameObject("GameLoading"));
            }
			InitComponent<UIWaitLoading>(proxy.GetGameObject("WaitLoading"));
			InitComponent<UIAlert>(proxy.GetGameObject("AlertPanel"));

			topChatView = proxy.GetGameObject("TopChatView");

            centerMsgBar = proxy.GetGameObject("Obj_CenterMsgBar");
            hudCanvasScaler = uiRoot.transform.Find("HUD").GetComponent<CanvasScaler>();

            // Screens narrower than 16:9 match width (0) and all others match height (1). For
            // example, 4:3 gives 1.33, which is below 1.78, so 0; 2340x1080 gives 2.17, so 1.
            if (Screen.width * 1f / Screen.height < 16f / 9f)
            {
                canvasScaler.matchWidthOrHeight = 0f;
                hudCanvasScaler.matchWidthOrHeight = 0f;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 1f;
                hudCanvasScaler.matchWidthOrHeight = 1f;
            }
		}
	}

    //获取当前的UI缩放比
    public static float scaleFactor
    {
        // Reads rootCanvas, so InitRootUI must have run first.
        get
        {
            return rootCanvas.scaleFactor;
        }
    }

	protected static T InitComponent<T>(GameObject obj)where T : Component
	{
		// The object is activated so that AddComponent runs the new component's Awake at once,
		// then deactivated again, which leaves the panel hidden until its own Show or Alert call.
		GameUtility.SetActiveSelf(obj, true);
		T mono = obj.AddComponent<T>();
		GameUtility.SetActiveSelf(obj, false);
		return mono;
	}

	// convert size from pixel unit to ugui unit
	public static float ToUICameraUnit(float size)
	{
		if (uiCamera != null)
		{
			// Converts pixels to world units through the orthographic camera, whose view is 2 *
			// orthographicSize tall over Screen.height pixels. With orthographicSize 5 at 1080
			// pixels, 108 pixels become 1 unit. Without a camera, size passes through unchanged.
			return uiCamera.orthographicSize * 2 / Screen.height * size;
		}
		return size;
	}
}
