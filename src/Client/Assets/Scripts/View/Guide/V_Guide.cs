/*
 * Inspector references for the guide overlay: the four strips around the hole, the dialog bubble
 * and label, the hole marker and the skip controls.
 */
using UnityEngine;

public class V_Guide : MonoBehaviour {
	
	public MVCEventTrigger BgBtn;
	public UISprite UpBg;
	public UISprite DownBg;
	public UISprite LeftBg;
	public UISprite RightBg;
	public UISprite DialogBg;
	public UILabel Dialog;
	public Transform Guide;
	
	public MVCEventTrigger SkipBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger CancelBtn;
	public GameObject SkipObj;
}
