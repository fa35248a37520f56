/*
 * Inspector references for one selectable hero row: toggle, icon, labels, star objects with their
 * own grid, a nation sprite, and coin and experience markers.
 */
using UnityEngine;
using SimpleJSON;

public class V_HeroSelectItem : MonoBehaviour 
{

    public UIToggle Check;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel Quality;
    public UILabel Price;
    public GameObject[] StarObjs;
    public UISprite Nation;

    public GameObject coinObj;
    public GameObject expObj;
    public UIGrid StarGrid;
    
}
