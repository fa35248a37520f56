/*
 * Greys every UIWidget on this object and its children, including inactive ones, and can restore
 * them later. ChangeGrey saves each widget's colour and replaces the RGB with Gray while keeping
 * alpha. ResetColor restores the saved colours and clears the saved state, so the next ChangeGrey
 * starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

//把本物体及子物体上的控件置灰, 可还原
public class GrayColor : MonoBehaviour
{
	public Color Gray = new Color(0.5f, 0.5f, 0.5f);

	private List<UIWidget> widgets;
	private List<Color> colors;

	public void ChangeGrey()
	{
		// A second call before ResetColor does nothing, so the saved colours are never overwritten
		// with grey ones.
		if (widgets != null)
		{
			return;
		}
		widgets = new List<UIWidget>(GetComponentsInChildren<UIWidget>(true));
		colors = new List<Color>();
		foreach (UIWidget widget in widgets)
		{
			colors.Add(widget.color);
			widget.color = new Color(Gray.r, Gray.g, Gray.b, widget.color.a);
		}
	}

	public void ResetColor()
	{
		if (widgets == null)
		{
			return;
		}
		for (int i = 0; i < widgets.Count; i++)
		{
			// Widgets destroyed while grey are skipped. colors keeps the same index as widgets.
			if (widgets[i] != null)
			{
				widgets[i].color = colors[i];
			}
		}
		widgets = null;
	}
}
