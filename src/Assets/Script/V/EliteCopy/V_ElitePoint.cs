/*
 * Holds the elite point popup: close and fight buttons, rewards and grid.
 */
using UnityEngine;

public class V_ElitePoint : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger FightBtn;
	public UITexture Icon;
	public UISprite Bg;
	public UILabel Name;
	public UILabel Coin;
	public UILabel HeroSoul;
	public Transform RewardMC;
	public UIGrid Grid;
}
