/*
 * Holds references for the fight-loss screen, built on MonoBehaviour rather than ViewBase: three
 * mode markers, four extra buttons, a confirm button, the enemy name, stars and sound.
 */
using UnityEngine;

public class V_FightLose : MonoBehaviour
{
	public Transform FightModeSimple;
	public Transform FightModeNormal;
	public Transform FightModeHard;
	public MVCEventTrigger HeroStrength;
	public MVCEventTrigger EquipmentStrength;
	public MVCEventTrigger FamousHero;
	public MVCEventTrigger PetFeed;
	public MVCEventTrigger ConfirmBtnClick;
	public UILabel EnemyName;
	public UISprite[] Stars;
	public UIPlaySound fightLoseMusic;
}
