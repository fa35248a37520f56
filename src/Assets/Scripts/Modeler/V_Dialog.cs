/*
 * Holds references for a two-sided dialog view: a left and a right portrait with its container and
 * text label, a content label, and one button.
 */
using UnityEngine;

public class V_Dialog : ViewBase
{
	public Transform LeftMc;
	public SpriteRenderer LeftHeadTexture;
	public UILabel LeftTxt;
	public Transform RightMc;
	public SpriteRenderer RightHeadTexture;
	public UILabel RightTxt;
	public UILabel Content;
	public MVCEventTrigger VButton;
}
