/*
 * References for the piece info popup: three buttons, the icon with its background, and the text
 * labels.
 */
using UnityEngine;

public class V_TreasurePieceInfo : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;
	public MVCEventTrigger RobBtn;

	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Intro;
	public UILabel Nums;
}
