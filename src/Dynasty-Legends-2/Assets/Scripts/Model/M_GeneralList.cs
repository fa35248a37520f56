/*
 * Model for the hero list screen with a five-star tab and a four-star tab. passHeroInfo sorts the
 * incoming heroes into the two lists by their sg_hero star count, shows the favor total and
 * displays the five-star list. Clicking a tab swaps which tab objects are active and redraws from
 * the chosen list. The redraw reuses pooled C_FamousHeroItem instances, shows one background per
 * row of five and hides leftover items. init must run before any of this, since it creates the
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_GeneralList : ModelBase
{
    public V_GeneralList Viewer = null;
    public C_GeneralList Controler = null;

    private List<JSONNode> HeroFiveLists = null;                       //五星英雄
    private List<JSONNode> HeroFourLists = null;                       //四星英雄
    /// <summary>
    /// Holds a reference to whichever list was shown last, not a copy of it.
    /// </summary>
    private List<JSONNode> clickAreaInfo = null;
    /// <summary>
    /// Pool of built item controllers; it only grows, and surplus items are hidden.
    /// </summary>
    private List<C_FamousHeroItem> allShowHero = null;

    /// <summary>
    /// Row count from the last heroListShow call.
    /// </summary>
    private int linesCount;

    public void init()
    {
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
        Viewer.AreaClick[0].onClick.Add(new EventDelegate(this, "on_AreaBtn_click", new EventData(this, "FiveClick")));
        Viewer.AreaClick[1].onClick.Add(new EventDelegate(this, "on_AreaBtn_click", new EventData(this, "FourClick")));
        HeroFiveLists = new List<JSONNode>();
        HeroFourLists = new List<JSONNode>();
        clickAreaInfo = new List<JSONNode>();
        allShowHero = new List<C_FamousHeroItem>();
    }

    public void Destroy() 
    {
    }

    /// <summary>
    /// With fewer than five rows the content fits, so the scroll position is reset instead of left
    /// where the drag ended.
    /// </summary>
    void DragFinished()
    {
        if (linesCount<5)
        {
            Viewer.HerosScrollView.ResetPosition();
        }
        
    }

    public void on_ReturnBtn_click(EventData e){
        _root.MVCManagerInc.del_control("C_GeneralList");
    }


    public void on_AreaBtn_click(EventData e){
        switch (e.Name)
        {
            case "FiveClick":
                // The tab reset first activates AreaLists 1 and 2 and hides 3 and 4, then one pair
                // is swapped to mark the chosen tab.
                setAreaBtnState();
                Viewer.AreaLists[1].gameObject.SetActive(false);
                Viewer.AreaLists[3].gameObject.SetActive(true);
                clickAreaInfo = HeroFiveLists;
                break;
            case "FourClick":
                setAreaBtnState();
                Viewer.AreaLists[2].gameObject.SetActive(false);
                Viewer.AreaLists[4].gameObject.SetActive(true);
                clickAreaInfo = HeroFourLists;
                break;
            default:
                break;
        }
        heroListShow(clickAreaInfo);
    }

    public void passHeroInfo(int favorNums,JSONArray _heroLists)
    {
        heroListInit(_heroLists);
        Viewer.GotFavorNum.text = favorNums.ToString();
        heroListShow(HeroFiveLists);
    }

    public void setAreaBtnState()
    {
        for (int i = 1; i < 3; i++)
        {
            Viewer.AreaLists[i].gameObject.SetActive(true);
        }
        for (int i = 3; i < 5; i++)
        {
            Viewer.AreaLists[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rows are length/5 rounded up: 12 heroes give 12/5+1=3, 10 heroes give 3-1=2, and 0 give 0.
    /// All 15 backgrounds are hidden and then the first rows are shown, so Bgs needs 15 entries.
    /// Pool items below the old count are refilled; any extra ones are instantiated and added to
    /// the pool.
    /// </summary>
    public void heroListShow(List<JSONNode> lists)
    {
        int length = lists.Count;
        int i = 0;
        int j = 0;
        int count;
        JSONNode _itemInfo = null;
        C_FamousHeroItem heroItem = null;
        Transform goodT;

        Transform parTF = Viewer.StarHeroListGrid.transform;

        count = allShowHero.Count;

        for (i = 0; i < 15; i++)
        {
            Viewer.Bgs[i].gameObject.SetActive(false);
        }
        int lines = length / 5 + 1;

        if (length % 5 == 0)
        {
            lines--;
        }

        linesCount = lines;
        for (i = 0; i < lines; i++)
        {
            Viewer.Bgs[i].gameObject.SetActive(true);
        }

        for (i = 0; i < length; i++)
        {
            if (i < count)
            {
                _itemInfo = lists[i];
                heroItem = allShowHero[i];
                heroItem.Modeler.setInfo(_itemInfo);
            }
            else
            {
                _itemInfo = lists[i];

                goodT = Instantiate(Viewer.StarHeroListItem) as Transform;
                goodT.name = "item" + i;
                goodT.parent = parTF;
                goodT.localPosition = Vector3.zero;
                goodT.localScale = Vector3.one;

                heroItem = new C_FamousHeroItem();
                allShowHero.Add(heroItem);
                heroItem.Build(goodT.gameObject, this.transform);
                heroItem.Modeler.setInfo(_itemInfo);
            
            }
            heroItem.setViewActive(true);
            // Items 0, 5, 10 and so on start a row, so their divider line is hidden.
            if (i % 5 == 0)
            {
                heroItem.Viewer.Line.gameObject.SetActive(false);
            }
        }

        // Pooled items past the new length stay built but are hidden, so they can be reused next
        // time.
        for (j = length; j < count; j++)
        {
            heroItem = allShowHero[j];
            heroItem.setViewActive(false);
        }

        Viewer.HerosScrollView.ResetPosition();
        Viewer.StarHeroListGrid.repositionNow = true;
    }

    /// <summary>
    /// Each hero's star count comes from the last matching sg_hero row. The loop stops at the first
    /// two- or three-star hero, so later entries are not sorted. Other values are skipped. The
    /// lists are not cleared first, so repeated calls append.
    /// </summary>
    public void heroListInit(JSONArray generalLists) 
    {
        int length = generalLists.Count;
        for (int i = 0; i < length; i++)
        {
            JSONNode genreInfo = generalLists[i];

            int dicId = genreInfo["star_id"].AsInt;
            string sql95 = "SELECT * FROM sg_hero WHERE id =" + dicId;
            JSONNode _heroInfo;
            string stars = string.Empty;
            SQLiteQuery query95 = new SQLiteQuery(_root.ConnDBInc.DB, sql95);
            while (query95.Step())
            {
                _heroInfo = query95.GetOneData();
                stars = _heroInfo["stars"];
            }
            query95.Release();

            if (stars.Equals("2") || stars.Equals("3"))
            {
                // break ends the whole loop, not just this entry.
                break;
            }

            if (stars.Equals("4"))
            {
                HeroFourLists.Add(genreInfo);
            }
            else if (stars.Equals("5"))
            {
                HeroFiveLists.Add(genreInfo);
            }
        }

    }

}
