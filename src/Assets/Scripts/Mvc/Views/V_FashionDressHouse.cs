/*
 * Scene references for the fashion house screen: top-bar labels, close button, and an item prefab
 * with its grid and scroll view.
 */
using UnityEngine;

public class V_FashionDressHouse : MonoBehaviour {
    public UILabel FightScore;
    public UILabel Copper;
    public UILabel Gold;
    public MVCEventTrigger CloseBtn;
    public Transform FashionItem;
    public UIGrid FashionGuid;
    public UIScrollView FashionScrollView;
}
