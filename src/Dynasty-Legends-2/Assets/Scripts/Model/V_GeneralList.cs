/*
 * References for the hero list screen. M_GeneralList treats AreaLists 1 to 4 as tab states and
 * needs two AreaClick triggers and fifteen Bgs.
 */
using UnityEngine;
using SimpleJSON;

public class V_GeneralList : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn = null;
    public UIGrid StarHeroListGrid = null;
    public Transform StarHeroListItem = null;

    public Transform[] AreaLists = null;
    public MVCEventTrigger[] AreaClick = null;
    public UILabel GotFavorNum = null;

    public Transform[] Bgs = null;
    public UIScrollView HerosScrollView = null;
}
