/*
 * Holds references for the fight-win screen: reward, enemy name and level labels, an experience
 * slider, mode markers, stars, confirm and share buttons, a RewardsItem transform with the
 * RewardsLists grid, a LevelupT transform and sound.
 */
using UnityEngine;

public class V_FightWin : MonoBehaviour
{
	public UILabel GotSiviler;
	public UILabel GotSoul;
	public UILabel GotExp;
	public UILabel EnemyName;
	public UILabel Level;
	public UISlider ExpPerValue;
	public Transform FightModeSimple;
	public Transform FightModeNormal;
	public Transform FightModeHard;
	public UISprite[] Stars;
	public MVCEventTrigger ConfirmBtnClick;
	public MVCEventTrigger ShareBtnClick;
	public Transform RewardsItem;
	public UIGrid RewardsLists;
	public Transform LevelupT;
	public UIPlaySound fightWinMusic;
	
}
