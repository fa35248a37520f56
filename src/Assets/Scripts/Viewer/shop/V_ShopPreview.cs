/*
 * Scene references of the hero preview used by M_ShopPreview; TabBtns and TabBtnsSprite are read
 * with the same tab index.
 */
using UnityEngine;

public class V_ShopPreview : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public UILabel Tips;

    public MVCEventTrigger[] TabBtns;
    public UISprite[] TabBtnsSprite;

    public Transform HeroIconMC;
    public Transform HeroIconParent;
    public UIScrollView Scrollview;
    public UIGrid Grid;
}
