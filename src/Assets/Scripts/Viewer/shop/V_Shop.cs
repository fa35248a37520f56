/*
 * Scene references of the main shop screen. They cover the currency labels, tab buttons with their
 * backgrounds, and a scroll grid with prop and gift row templates. They also cover the card-draw
 * panel, the god-card draw panel with its one and ten buttons and prices, and the gift purchase
 * confirmation with first-charge tips. The class holds no logic.
 */
using UnityEngine;

public class V_Shop : MonoBehaviour
{

    public UIScrollView Scrollview;
    public UIGrid Grid;
    public UILabel Power;
    public UILabel Copper;
    public UILabel Gold;

    public UISprite[] BtnsBg;
    public UIButton[] BtnsButton;
    public MVCEventTrigger[] Btns;

    public MVCEventTrigger RechargeBtn;
    public MVCEventTrigger BuyPreviewBtn;

    public GameObject CardObj;
    public GameObject CardObj1;
    public Transform PropItem;
    public Transform GiftItem;

    //ShopCardView UI
    public GameObject GodCardObj;
    
    public GameObject BuyGiftObj;
    public UILabel RedTips1;
    public UILabel RedTips2;

    public MVCEventTrigger[] CardBtns;
    public UILabel FirstCardTips;
    public UILabel MidCardPrice;
    public UILabel MidCardTips;

    public UILabel GodCardPrice;
    public UILabel GodCardTips;

    public MVCEventTrigger GodCardClose;
    public MVCEventTrigger OneGodCard;
    public MVCEventTrigger TenGodCard;
    public UILabel GodNums;
    public UILabel OneGodPrice;
    public UILabel TenGodOriginalPrice;
    public UILabel TenGodPrice;
    public GameObject GodFreeObj;

    public Transform BuyPropItem;
    public Transform BuyPropItemParent;
    public MVCEventTrigger BuyGiftClose;
    public MVCEventTrigger GiftConfirmBtn;
    public MVCEventTrigger GiftCancelBtn;
    public UILabel GiftName;
    public UILabel GiftIntro;
    public UILabel GiftPrice;
    public UILabel GiftVip;
    public GameObject FirstChargeTipsObj;
    public GameObject FirstChargeTipsObj_panel;

}
