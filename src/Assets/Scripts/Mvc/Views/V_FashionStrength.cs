/*
 * Labels and buttons filled by M_FashionStrength.initView; Attrs_Currnet and Attrs_After are
 * indexed together and need as many entries as the item has attributes.
 */
using UnityEngine;

public class V_FashionStrength : MonoBehaviour {
	public UILabel FightScore;
    public UILabel Copper;
    public UILabel Gold;
    public UITexture FashionPic;
    public UILabel FashionName;
    public UILabel FashionLevel;
    public UILabel[] Attrs_Currnet;
    public UILabel[] Attrs_After;
    public UILabel CurrentCostCopper;
    public UILabel CurrentCostEssence;
    public UILabel RemainEssence;
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger StrengthBtn;
}
