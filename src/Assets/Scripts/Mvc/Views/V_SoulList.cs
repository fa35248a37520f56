/*
 * References for the soul list. These cover the row prefab and its grid, two scroll views, a sort
 * control, and three popup components held directly.
 */
using UnityEngine;

public class V_SoulList : MonoBehaviour {
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger SoulInfoBtn;
    public UnityEngine.Transform SoulListGrid;
    public UnityEngine.Transform SoulItem;
    public UnityEngine.Transform Sort;//排序按钮
    public UIScrollView ScrollView;
    public UIScrollView IntroductionScrollView;
    public Hunter7_2_MessageBox Hunter7_2_Messagebox;
    public FightSoulDescription FightSoulDescription;
    public WarSoulDescription WarSoulDescription;
}
