/*
 * Inspector references for the chooser that M_RefineChoose drives: tab widgets, selection tip and
 * counter, scroll view and grid, and the hero and goods row templates.
 */
using UnityEngine;
using SimpleJSON;

public class V_RefineChoose : MonoBehaviour 
{
    public MVCEventTrigger BackBtn;
    public MVCEventTrigger ConfirmBtn;

    public MVCEventTrigger[] TabBtns;
    public UISprite[] TabSprites;
    public UILabel[] TabLabels;

    public UILabel SelectTips;
    public UILabel SelectNums;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public Transform HeroItem;
    public Transform GoodItem;
    

}
