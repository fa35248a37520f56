/*
 * References for the introduction panel. M_FightSoulIntroduce indexes DragonTypes, Boxs and
 * SelectedBgs from 0 to 4, so each needs five entries, and clones FightSoulItem into
 * FightSoulListGrid.
 */
using UnityEngine;
public class V_FightSoulIntroduce : MonoBehaviour {
	public Transform FightSoulItem;
	public UIGrid FightSoulListGrid;
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger[] DragonTypes;//5种龙魂标签按钮
    public GameObject[] Boxs;//5个灰色背景
    public GameObject[] SelectedBgs;//5个选中框
    public UILabel DragonTypeNameShow;
    public UILabel DragonTypeDesShow;
    public UISprite DragonTypeSpriteShow;
    public UIScrollView ScrollView;
}
