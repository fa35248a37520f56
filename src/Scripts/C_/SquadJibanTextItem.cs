/*
 * Fills one text row of the bond list. init shows the given name and the data's "intro" text.
 * initJibanTitle shows a hero's name, head icon and star-based background, plus language entry
 * 10479 formatted with adds.
 */
using UnityEngine;

public class SquadJibanTextItem : MonoBehaviour 
{
    public UILabel Name;
    public UILabel Desc;
    public UISprite IconBg;
    public UISprite Icon;
    public UISprite Bg;

    public void init(string _name, SimpleJSON.JSONNode data)
    {
        Name.text = _name;
        Desc.text = data["intro"];
    }

    public void initJibanTitle(Hero hero, int adds)
    {
        Name.text = hero.getName();
        Desc.text = string.Format(SceneConfig.instance()._root.getLanguageByCode(10479), adds);
        Icon.spriteName = hero.getHeadpic();
        IconBg.spriteName = HeroUtil.getSquadIconBgSpriteName(hero.getStars());
    }
}
