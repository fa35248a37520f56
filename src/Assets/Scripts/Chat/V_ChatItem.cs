/*
 * Holds the widgets of one chat row, which M_ChatItem fills and resizes.
 */
using UnityEngine;

public class V_ChatItem : MonoBehaviour 
{
    public MVCEventTrigger IconBtn;
    public UISprite Icon;
    public UISprite IconBg;
    public UISprite ContentBg;
    public UILabel Name;
    public UILabel Content;
    public UILabel Vip;
}
