/*
 * Holds the labels, sprites, button and the equipment and hero atlases that M_ArenaExchange fills
 * for one exchange row.
 */
using UnityEngine;
using SimpleJSON;

public class V_ArenaExchange : MonoBehaviour {

	public MVCEventTrigger ExchangeBtn;
	public UILabel Name;
	public UILabel Content;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Prestige;
	public UILabel NumTips;
	public UILabel Nums;
	public UILabel LevelLimit;
	public UIAtlas EquipAtlas;
	public UIAtlas HeroAtlas;
}
