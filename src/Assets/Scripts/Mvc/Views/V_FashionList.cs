/*
 * References for the fashion list: return button, item prefab, grid and scroll view.
 */
using UnityEngine;

public class V_FashionList : MonoBehaviour {
    public MVCEventTrigger ReturnBtn;
    public UIGrid FashionListGrid;
    public Transform FashionItem;
    public UIScrollView FashionListScrollView;
}
