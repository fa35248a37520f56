/*
 * Inspector references for one selectable goods row in the refine chooser: a toggle, icon sprites,
 * text labels, a coin icon and the item icon atlas.
 */
using UnityEngine;
using SimpleJSON;

public class V_GoodSelectItem : MonoBehaviour 
{

    public UIToggle Check;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel Quality;
    public UILabel Price;
    public UILabel Stars;
    public UILabel Intro;
    public UILabel TypeName;
    public UILabel TreasureLevel;
    public UILabel TreasureDiamons;
    public UILabel Num;
    public UIAtlas ItemIconAtlas;

    public UISprite CoinIcon;
}
