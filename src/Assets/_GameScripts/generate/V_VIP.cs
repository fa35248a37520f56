/*
 * Holds the VIP screen references that M_VIP writes to and binds its buttons on.
 */
using UnityEngine;

public class V_VIP : MonoBehaviour {
    public MVCEventTrigger CloseBtn;
    public UISlider PercentGraphic;
    public UILabel PercentNum;
    public Transform LevelItem;
    public UISprite VipLevel;
    public MVCEventTrigger LeftBtn, RightBtn;
    public UISprite LeftSprite, RightSprite;
    public UISprite VipLevelTitle, VipLevelTitle1;
    public UILabel Content, VipLevelLabel;
    public UIScrollView ContentScrollView;
    public Transform GiftItem;
    public UIGrid Grid;

}
