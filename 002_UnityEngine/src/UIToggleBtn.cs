/*
 * Hides the toggle's "Background" child image while the toggle is on and shows it while it is off,
 * syncing once in Awake and then on each change.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIToggleBtn : MonoBehaviour 
{
	private Toggle toggle;
	private Image bg;
	// Use this for initialization
	void Awake () {
		toggle = gameObject.GetComponent<Toggle>();
		bg = gameObject.transform.Find("Background").GetComponent<Image>();
		toggle.onValueChanged.AddListener(OnToggleChange);
		bg.enabled = !toggle.isOn;
	}

	private void OnToggleChange(bool isOn)
	{
		if(isOn)
		{
			bg.enabled = false;
		}else{
			bg.enabled = true;
		}
	}
}
