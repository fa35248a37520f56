/*
 * Fills one bond row in a treasure's detail view, taking the bond's name and intro from a JSON
 * node and the hero's colored name, head icon and rarity frame from a Hero.
 */
using UnityEngine;
using SimpleJSON;

public class TreasureJibanItem : MonoBehaviour {
	
    public UILabel HeroName;
    public UILabel JibanName;
    public UILabel JibanContent;
    public UISprite HeroIcon;
    public UISprite HeroIconBg;

    
	public void init(JSONNode _info, Hero _heroinfo, MainCore _root)
    {
        JibanContent.text = (string)_info["intro"];
        JibanName.text = (string)_info["name"];
		HeroName.text = ColorBgUtil.getNameColorBgIndex( _heroinfo.getColor() ) + _heroinfo.getName();
		HeroIcon.spriteName = _heroinfo.getHeadpic();
		HeroIconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_heroinfo.getColor());
    }
}
