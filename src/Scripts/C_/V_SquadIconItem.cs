/*
 * References for one squad hero icon: add and hover objects, icon sprites, click triggers, the
 * Jiesuo button, icon and level label, and the Xiaohuoban object and button.
 */
using UnityEngine;

public class V_SquadIconItem : MonoBehaviour {

    public GameObject AddObj;
    public GameObject HoverObj;
    public UISprite Icon;
    public UISprite IconBg;
    public MVCEventTrigger IconBtn;
    public MVCEventTrigger AddBtn;
    public MVCEventTrigger JiesuoBtn;
    public UISprite JiesuoIcon;
    public UILabel JiesuoLevel;
    public GameObject XiaohuobanObj;
    public MVCEventTrigger XiaohuobanBtn;
}
