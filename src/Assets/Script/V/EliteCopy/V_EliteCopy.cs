/*
 * Holds the widgets for one elite copy entry, including its passed marker.
 */
using UnityEngine;

public class V_EliteCopy : MonoBehaviour {
	public UILabel Name;
	public UISprite Bg;
	public UIButton BgButton;
	public MVCEventTrigger BgBtn;
	public UILabel OpenCondition;
	public GrayColor Gray;
	public GameObject PassObj;
	public UITexture Icon;
}
