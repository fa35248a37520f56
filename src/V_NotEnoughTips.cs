/*
 * View for the shortage popup; M_NotEnoughTips hooks its three buttons and fills the item icon,
 * name, price and owned count.
 */
using UnityEngine;

/// <summary>
/// View
/// </summary>
public class V_NotEnoughTips:MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger BuyBtn;
    public MVCEventTrigger UseBtn;
    public UILabel Content;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel CostGold;
    public UILabel OwnNums;
}
