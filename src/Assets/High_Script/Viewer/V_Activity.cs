/*
 * Holds the references M_Activity reads: one button trigger per activity, three top-bar labels and
 * one red marker object per activity.
 */
using UnityEngine;

public class V_Activity:MonoBehaviour
{
	/***card item(活动))***/
	public MVCEventTrigger PlunderBtn; //夺宝
	public MVCEventTrigger ArenaBtn; //竞技场
	public MVCEventTrigger MineBtn; //矿区
	public MVCEventTrigger DragonPearlBtn; //龙珠战
	public MVCEventTrigger BloodyPalaceBtn; //鲜血战殿
	public MVCEventTrigger FightingBtn; //战斗场
	public MVCEventTrigger AttackOnMonsterBtn; //怪物攻城
	
	public MVCEventTrigger LeiTaiPKBtn; //擂台pk
	public MVCEventTrigger EliteCopyBtn; //精英副本
	public MVCEventTrigger ActivityCopyBtn; //活动副本
	public MVCEventTrigger CampBattleBtn; //阵营战 

	public MVCEventTrigger CrossServerFightBtn; //跨服战 

	/***公共)***/
	public UILabel FightValue; //体力值
	public UILabel SilverValue; //银币
	public UILabel GoldValue; //金币

	/// <summary>
	/// Markers are set from the red info in M_Activity.setRedInfo and hidden when the matching
	/// button opens its screen.
	/// </summary>
	public GameObject ArenaRed;
	public GameObject MineRed;
	public GameObject BloodyPalaceRed;
	public GameObject FightingRed;
	public GameObject AttackOnMonsterRed;
	public GameObject LeiTaiPKRed;
	public GameObject EliteCopyRed;
	public GameObject ActivityCopyRed;
	public GameObject CampBattleRed;
	public GameObject CrossServerFightRed;
}
