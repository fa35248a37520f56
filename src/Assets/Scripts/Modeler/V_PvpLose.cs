/*
 * Holds references for the PvP loss screen as a MonoBehaviour: silver and experience labels, names
 * and fight points for both sides, report, replay, enemy heroes and confirm buttons, four extra
 * buttons and sound.
 */
using UnityEngine;

public class V_PvpLose : MonoBehaviour
{
	public UILabel GotSilver;
	public UILabel GotExp;
	public UILabel MyName;
	public UILabel MyFightPoint;
	public UILabel EnemyName;
	public UILabel EnemyFightPoint;
	public MVCEventTrigger SendFightReportBtn;
	public MVCEventTrigger ReplayBtn;
	public MVCEventTrigger EnemyHerosBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger HeroStrength;
	public MVCEventTrigger EquipmentStrength;
	public MVCEventTrigger FamousHero;
	public MVCEventTrigger PetFeed;
	public UIPlaySound PvpLoseMusic;
}
