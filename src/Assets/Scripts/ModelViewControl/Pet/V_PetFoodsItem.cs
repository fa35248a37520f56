/*
 * Holds one food slot's click button, icon, background, count label and bonus label.
 */
using UnityEngine;

public class V_PetFoodsItem : MonoBehaviour
{
    public MVCEventTrigger IconBtn;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Nums;
    public UILabel PlusNum;
}
