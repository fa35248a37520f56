/*
 * Widgets for one hero cell; M_GeneralList hides Line on each row-starting cell.
 */
using UnityEngine;

public class V_FamousHeroItem : MonoBehaviour
{
    public UILabel HeroName = null;
    public UILabel HeroFavor = null;
    public UISprite HeroPic = null;
    public MVCEventTrigger HeroPicClick = null;
    public Transform Line = null;

    public UISprite HeroBg = null;
}
