/*
 * Keeps one static instance: Show activates it and puts the given text in its child Text, and
 * Close hides it. Both do nothing until Awake has registered the instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWaitLoading : MonoBehaviour
{
	public Text content;
	private string mLoadingText;

	private static UIWaitLoading instance;

	void Awake()
	{
		instance = this;
		content = GetComponentInChildren<Text>();
	}

	protected void OnDestroy()
	{
		instance = null;
	}

	public static void Show(string text)
	{
		if (instance != null)
		{
			GameUtility.SetActiveSelf(instance.gameObject, true);
			instance.content.text = text;
		}
	}

	public static void Close()
	{
		if (instance != null)
		{
			GameUtility.SetActiveSelf(instance.gameObject, false);
		}
	}
}
