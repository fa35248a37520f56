/*
 * Drives one bond-slot icon: initIcon shows a hero, a locked slot or an add slot, and the two
 * buttons act on that state. Build must run first, because it stores the MainCore that both click
 * handlers use. Once an M_ViewOtherSquad is set, adding is ignored and details open in mode 4
 * instead of 5.
 */
using UnityEngine;

public class JibanIconItem : MonoBehaviour
{
    private MainCore _root;
    public GameObject JiesuoObj;
    public GameObject AddObj;
    public UISprite HeroIcon;
    public MVCEventTrigger AddBtn;
    public MVCEventTrigger IconBtn;
    public UILabel HeroName;
    public int heroIndex;
    private Hero heroinfo;
    private M_ViewOtherSquad viewOtherSquad;

    public void setViewOtherSquad(M_ViewOtherSquad _viewother)
    {
        viewOtherSquad = _viewother;
    }

    public void Build(MainCore root,int index)
    {
        _root = root;
        heroIndex = index;
        AddBtn.onClick.Add(new EventDelegate(this, "on_add_click", new EventData(this)));
        IconBtn.onClick.Add(new EventDelegate(this, "on_heroinfo_click", new EventData(this)));

    }

    /// <summary>
    /// Adds a hero at slot heroIndex in M_Squad only when no M_ViewOtherSquad is set and the add
    /// marker is showing.
    /// </summary>
    void on_add_click()
    {
        if (null != viewOtherSquad) return;
        if(AddObj.activeSelf)
        {
            (_root.MVCManagerInc.get_model("C_Squad") as M_Squad).jibanAdd(heroIndex);
        }
        
    }

    void on_heroinfo_click()
    {
        // A slot with its lock marker showing opens nothing. setViewOthers comes before SetInfo
        // because mode 4 reads the bond list from that model.
        if (false == JiesuoObj.activeSelf)
        {
            C_HeroInfo c = new C_HeroInfo();
            _root.MVCManagerInc.add_control("C_HeroInfo", c);
            if (null != viewOtherSquad)
            {
                c.Modeler.setViewOthers(viewOtherSquad);
                c.Modeler.SetInfo(heroinfo, 4);
            }
            else
            {
                c.Modeler.SetInfo(heroinfo, 5);
            }
        }
    }

    public void initIcon(bool flag, Hero _heroinfo)
    {
        if (_heroinfo != null)
        {
            heroinfo = _heroinfo;
            HeroIcon.spriteName = heroinfo.getHeroIcon();
            int color = heroinfo.getColor();
            HeroName.text = string.Format("{0}{1}", ColorBgUtil.getNameColorBgIndex(color), heroinfo.getName());

            AddObj.SetActive(false);
            JiesuoObj.SetActive(false);
        }
        else
        {
            HeroName.text = string.Empty;
            HeroIcon.spriteName = "--";
            // With no hero, flag true shows the lock marker and false shows the add marker; a
            // filled slot hides both.
            if (flag)
            {
                AddObj.SetActive(false);
                JiesuoObj.SetActive(true);
            }
            else
            {
                AddObj.SetActive(true);
                JiesuoObj.SetActive(false);
            }
        }
    }

}
