/*
 * Scene references driven by M_ShopCard: the single-card reveal (hero sprite, name, star objects),
 * the multi-card area where HeroCard copies are spawned under MupParent, the retry buttons and
 * price labels, and the EnabledClick input blocker.
 */
using UnityEngine;

public class V_ShopCard : MonoBehaviour {

    public MVCEventTrigger ViewHeroBtn;
    public MVCEventTrigger ContinueBuyBtn;
    public MVCEventTrigger ShareBtn;
    public MVCEventTrigger CloseBtn;
    public UILabel Price;
    public UILabel PropNums;

    public UILabel OneMoreBuyTxt;

    public UILabel MupPrice;
    public GameObject FreeOneTag;
    public GameObject MupBtnsObj;
    public MVCEventTrigger OneCardBtn;
    public MVCEventTrigger TenCardBtn;
    //卡池设计师UI
    public GameObject EnabledClick;//只是用来让其他的地方没法点击
    public GameObject OneRewardObj;
    //普通单抽UI
    public GameObject OneCard;
    public SpriteRenderer HeroIcon;
    public UILabel HeroName;
    public UIGrid Grid;
    public GameObject[] Stars;//星星

    public UIGrid MupGrid;
    public Transform MupParent;
    public Transform HeroCard;//10连抽武将
    public UILabel OneMore;
    public UILabel TenMore;
}
