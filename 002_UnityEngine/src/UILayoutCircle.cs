/*
 * Places the active children of this RectTransform on an arc of the given radius. They are spaced
 * radial degrees apart and centered on 90 degrees plus origin, and nothing moves until
 * UpdateLayout is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayoutCircle : MonoBehaviour {
	public float radius = 10;
	public float radial = 30;
	public float origin = 0;
	private List<RectTransform> children = new List<RectTransform>();

	// Use this for initialization
	void Awake () {
	}

	public void UpdateLayout()
	{
		RectTransform parent = this.gameObject.transform as RectTransform;
		var childCount = parent.childCount;
		children.Clear();
		for (int i = 0; i < childCount; i++)
		{
			var child = parent.GetChild(i).GetComponent<RectTransform>();
			if (child.gameObject.activeSelf)
		{
			children.Add(child);
		}
		}
		int startAngle = 90;
		// Example: three children, radial 30, radius 10 give angles 120, 90 and 60, placing them
		// at about (-5, 8.66), (0, 10) and (5, 8.66).
		var halfSpread = (children.Count - 1) * radial * 0.5F; 
		for (int i=0;i<children.Count;i++)
		{
			float x = radius * Mathf.Cos((startAngle + halfSpread - i * radial + origin) * Mathf.PI / 180);
			float y = radius * Mathf.Sin((startAngle + halfSpread - i * radial + origin) * Mathf.PI / 180);
			children[i].localPosition = new Vector2(x, y);
		}
	}

}
