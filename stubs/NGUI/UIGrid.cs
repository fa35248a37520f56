// Stand-ins for NGUI's UIGrid, UITable, UIWrapContent and UITextList: they lay out their active children in child order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool repositionNow;

	// One column, top down, in child order.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(0f, -cellHeight * i++, t.localPosition.z);
	}

	public void AddChild(Transform t)
	{
		t.parent = transform;
		Reposition();
	}

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
}

public class UITable : UIGrid { }

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100, minIndex, maxIndex;

	public void SortBasedOnScrollMovement()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(0f, -itemSize * i++, 0f);
	}
}

public class UITextList : MonoBehaviour
{
	List<string> mLines = new List<string>();

	// The lines show on the label beside it.
	public void Add(string text) { mLines.Add(text); Show(); }
	public void Clear() { mLines.Clear(); Show(); }
	void Show() { UILabel l = GetComponent<UILabel>(); if (l != null) l.text = string.Join("\n", mLines); }
}
