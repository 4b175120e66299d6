/*
 * Shows up to maxPageCount page dots, taken from child 0 of this object, and parents the marker at
 * child 1 under the dot of the current page.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPageBar: MonoBehaviour
{
	protected List<Transform> pageIcons;
	protected Transform currentPageIcon;
	private int mPageCount;
	private int mCurrentPage;
	public int maxPageCount = 5;

	private void Awake()
	{
		pageIcons = new List<Transform>();
		Transform icons = transform.GetChild(0);
		for (int i=0;i<maxPageCount;i++)
		{
			pageIcons.Add(icons.GetChild(i));
		}
		currentPageIcon = transform.GetChild(1);
	}

    public int pageCount
	{
		set
		{
			mPageCount = value;
			for (int i=0;i< maxPageCount;i++)
			{
				if(i>=mPageCount)
				{
					GameUtility.SetActiveSelf(pageIcons[i].gameObject, false);
				}
				else
				{
					GameUtility.SetActiveSelf(pageIcons[i].gameObject, true);
				}
			}
			// Reapplying currentPage moves the marker onto its dot again if that page is still
			// within the new count.
			currentPage = mCurrentPage;
		}

		get
		{
			return mPageCount;
		}
	}

    public int currentPage
	{
		set
		{
			// Pages are 1-based, and values outside 1..pageCount are ignored; for example, page 3
			// of 3 uses pageIcons[2].
			if (value > 0 && value  <= pageCount)
			{
				mCurrentPage = value;
				Transform pageIcon = pageIcons[mCurrentPage - 1];
				GameUtility.AddChild(pageIcon.gameObject, currentPageIcon.gameObject, true);
				RectTransform rectTransform = currentPageIcon.GetComponent<RectTransform>();
				rectTransform.anchoredPosition = Vector3.zero;
			}
		}

		get
		{
			return mCurrentPage;
		}
	}
}
