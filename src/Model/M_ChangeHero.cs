/*
 * Lists heroes that are not in the line-up and whose ids are not in the user's site array, best
 * first, as rows to pick from, then slides the rows in. init wires the return button and builds a
 * row per hero, cloned from Viewer.ItemObj. itemNum and itemList carry the rows to palyAnimation,
 * which runs a few frames later. Returning reopens C_Squad and removes this control.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.Collections;

public class M_ChangeHero : ModelBase
{
    public V_ChangeHero Viewer;
    public C_ChangeHero Controler;
    private List<C_ChangeHeroItem> itemList;
    private int itemNum;
    public void init()
    {
        if (null == itemList)
        {
            itemList = new List<C_ChangeHeroItem>();
        }
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, "ReturnBtn")));
        
        
        List<Hero> heroslist = heroListSort(_root.heroService.getAllUnLineUpHeros());

        int size = itemNum = heroslist.Count;

        for (int i = 0; i < size; i++)
        {
            Transform item = UnityEngine.Object.Instantiate(this.Viewer.ItemObj) as Transform;
            item.gameObject.name = i.ToString();
            item.parent = Viewer.ItemGroup;
            item.localScale = new Vector3(1, 1, 1);

            C_ChangeHeroItem citem = new C_ChangeHeroItem();
            citem.Build(item.gameObject, this.transform);
            citem.SetInfo(heroslist[i]);
            itemList.Add(citem);
        }

        Viewer.ItemGroup.GetComponent<UIGrid>().repositionNow = true;

        StartCoroutine(palyAnimation());
    }

    /// <summary>
    /// This is the same slide-in as the equipment list. After three end-of-frame waits for the grid
    /// reposition, rows 0 to 7 tween to x 640 with delays that grow by 0.08 seconds per row. Later
    /// rows are placed there at once.
    /// </summary>
    IEnumerator palyAnimation()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < itemNum; i++)
        {
            if (i < 8)
            {
                TweenPosition ps = TweenPosition.Begin(itemList[i].Viewer.gameObject, 0.3f, new Vector3(640, itemList[i].Viewer.transform.localPosition.y, 0.0f));
                ps.delay = 0.08f * i;
                ps.animationCurve = new AnimationCurve(
                        new Keyframe(0, 0, 2, 2),
                        new Keyframe(1f, 1f, 0, 0));
            }
            else
            {
                itemList[i].Viewer.transform.localPosition = new Vector3(640, itemList[i].Viewer.transform.localPosition.y, 0.0f);
            }
        }
        
    }

    public void on_return_click()
    {
        _root.MVCManagerInc.add_control("C_Squad", null);
        _root.MVCManagerInc.del_control("C_ChangeHero");
    }
    /// <summary>
    /// Drops every hero whose id, parsed as an int, matches an entry of UserInfo["site"]. The rest
    /// are then ordered by stars, then forward level, then strength level, all descending. getId
    /// must hold a number, or int.Parse throws.
    /// </summary>
    public List<Hero> heroListSort(List<Hero> herolist)
    {
        JSONArray user_site = _root.UserInfo["site"].AsArray;
        int user_site_size = user_site.Count;

        List<Hero> newlist = new List<Hero>();
        foreach (Hero _heroinfo in herolist)
        {
            bool flag = false;
            for (int i = 0; i < user_site_size; i++)
            {

                if (user_site[i].AsInt == int.Parse(_heroinfo.getId()))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                newlist.Add(_heroinfo);
            }
        }

        Hero tmpHero;
        int size = newlist.Count;
        // Exchange sort: slot i takes any later hero that ranks above it. Two 5-star heroes with
        // forward levels 1 and 3 swap so the +3 hero comes first; when forward levels are also
        // equal, the higher strength level wins.
        for (int i = 0; i < size; i++)
        {
            for (int j = i + 1; j < size; j++)
            {
                bool flag = false;
                if (newlist[i].getStars() < newlist[j].getStars())
                {
                    flag = true;
                }
                else if (newlist[i].getStars() == newlist[j].getStars())
                {

                    if (newlist[i].getForwardlevel() < newlist[j].getForwardlevel())
                    {
                        flag = true;
                    }
                    else if (newlist[i].getForwardlevel() == newlist[j].getForwardlevel() && newlist[i].getStrengthlevel() < newlist[j].getStrengthlevel())
                    {
                        flag = true;
                    }

                }

                if (flag)
                {
                    tmpHero = newlist[j];
                    newlist[j] = newlist[i];
                    newlist[i] = tmpHero;
                }
            }
        }

        return newlist;
    }
    public void Destroy()
    {
        cleanControls();
    }
    private void cleanControls()
    {

    }
}
