/*
 * Holds the new-feature panel's widgets: the go button, title, intro text and icon sprite.
 */
using UnityEngine;

public class V_NewSystem : MonoBehaviour
{
	public MVCEventTrigger GotoBtn;
	public UILabel TitleTips;
	public UILabel Intro;
	public UISprite Icon;
}
