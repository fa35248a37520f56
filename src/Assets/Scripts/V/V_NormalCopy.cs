/*
 * Holds the widgets of one normal copy entry; M_NormalCopy fills them and mirrors them for odd
 * indices.
 */
using UnityEngine;

public class V_NormalCopy : MonoBehaviour {
	public UILabel Name;
	public Transform NameBg;
	public UITexture Bg;
	public UITexture Icon;
	public UILabel OpenCondition;
	public GameObject PassTag;
	public UILabel CurrentStars;
	public UILabel MaxStars;
	public GameObject StarObj;
	public MVCEventTrigger BgClick;
	public GrayColor Gray;
	public UISprite Link;

}
