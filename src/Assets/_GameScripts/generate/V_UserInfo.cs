/*
 * Holds the scene references for the profile panel that M_UserInfo fills, binds and toggles.
 */
using UnityEngine;

public class V_UserInfo : MonoBehaviour {
    public MVCEventTrigger CloseBtn, OpenChangeNameBtn, ConfirmBtn, CloseChangeNameBtn, ChangeNameBtn;
    public UISprite Icon, IconBg;
    public UILabel Name, UserId, Level, VipLevel, Coin, Gold, HeroSoul, JadeSoul, Power, Exp, Physical, Endurance, PhysicalNextTime, PhysicalFullTime, EnduranceNextTime, EnduranceFullTime;
    public UIProgressBar ExpProgress;
    public GameObject ChangeNameObj;
    public UIInput ChangeName;


}
