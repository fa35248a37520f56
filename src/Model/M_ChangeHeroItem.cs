/*
 * One row in the hero picker. SetInfo fills the visuals and records the hero's back id, which both
 * buttons use later. The up button sends HeroUp to C_Squad with that id and closes the picker. The
 * icon opens C_HeroInfo in mode 3, where M_HeroInfo shows only a confirm button.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_ChangeHeroItem : ModelBase
{
    public V_ChangeHeroItem Viewer;
    public C_ChangeHeroItem Controler;
    private string backId;
    private int heroIndex;
    private static Dictionary<string, int> js;
    public void init()
    {
        Viewer.UpBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "UpBtn")));
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "InfoBtn")));
    }
    public void Destroy()
    {

    }

    public void on_click(EventData e)
    {
        switch(e.Name)
        {
            // The order matters. The squad receives the id first; then the picker's return handler
            // reopens C_Squad and removes C_ChangeHero; checkNextNode is posted last.
            case "UpBtn":
                _root.MVCManagerInc.send("C_Squad", "HeroUp", backId);
                (_root.MVCManagerInc.get_model("C_ChangeHero") as M_ChangeHero).on_return_click();
                EventCenter.instance().asyn_send(this, "checkNextNode", null);
                break;
            case "InfoBtn":
                C_HeroInfo c = new C_HeroInfo();
                _root.MVCManagerInc.add_control("C_HeroInfo", c);
                c.Modeler.SetInfo(_root.heroService.loadDataByBackId(backId), 3);
                break;
            
        }
    }

    public void SetInfo(Hero hero)
    {
        int color = hero.getColor();
        
        Viewer.Nation.spriteName = HeroUtil.getNationSpriteName(hero.getNation(), hero.getStars());
        Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(color) + hero.getName();

        Viewer.HeroIconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
        Viewer.StrengthLv.text = "LV." + hero.getStrengthlevel();
        // The forward level appears as +N only when it is above zero; otherwise the label is
        // emptied.
        Viewer.ForwardLv.text = hero.getForwardlevel() > 0 ? "+" + hero.getForwardlevel() : string.Empty;
        Viewer.Quality.text = hero.getQuality() + string.Empty;

        
        
        int starsnum = hero.getStars();
        // Turns on one star object per star, so Viewer.Stars must hold at least getStars entries.
        for(int i=0;i<starsnum;i++)
        {
            Viewer.Stars[i].active = true;
        }
        
        Viewer.HeroIcon.spriteName = hero.getHeadpic();
        Viewer.IconButton.normalSprite = hero.getHeadpic();
        backId = hero.getBackId();
    }
}
