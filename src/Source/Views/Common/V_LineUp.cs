/*
 * Scene references for the lineup panel, read by M_LineUp; HeroLineupObj holds its six slots.
 */
using UnityEngine;

public class V_LineUp : MonoBehaviour {

	public MVCEventTrigger CloseBtn;
	public Transform LineupDragItem;
	public Transform[] HeroLineupObj;
	public Transform DragParentPanel;

	public UISprite Bg;
	public GameObject SquadBg;
	public GameObject CopyBg;
}
