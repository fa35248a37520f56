/*
 * Holds the serialized references for the guild shop: two tab buttons with their sprites and
 * labels, the item template, grid, scroll view, reward popup and labels for currency and progress.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildShop : MonoBehaviour {
public MVCEventTrigger CloseBtn;
public MVCEventTrigger Tab1Btn;
public MVCEventTrigger Tab2Btn;
public UISprite Tab1BtnSprite;
public UISprite Tab2BtnSprite;
public UIButton Tab1Button;
public UIButton Tab2Button;
public UILabel Tab1Label;
public UILabel Tab2Label;
public Transform ShopItem;
public UIGrid Grid;
public UIScrollView ScrollView;
public Transform RewardPop;
public UILabel CoolTime;
public UILabel Power;
public UILabel Coin;
public UILabel Gold;
public UILabel Level;
public UILabel CureExp;
public UILabel NextNeedExp;
public UILabel CurContribute;
		
}
