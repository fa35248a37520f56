/*
 * Click trigger, icon sprites, and count and plus labels that M_FavorGoods fills.
 */
using UnityEngine;

public class V_FavorGoods : MonoBehaviour {
    public MVCEventTrigger IconBtn = null;
    public UISprite Icon = null;
    public UISprite IconBg = null;
    public UILabel Nums = null;
    public UILabel PlusNum = null;
    public TweenPosition Tp = null;
}
