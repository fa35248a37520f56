/*
 * Fills a grid with equipment or treasure rows for a chosen slot type, with items held by a hero
 * first, then slides the rows in. init must run before equipInit, because it creates the row list
 * that equipInit reuses. Rows from earlier calls are refilled in place, and new rows are cloned
 * from Viewer.EquipItem. equipInit stores the count in itemNum and starts palyAnimation, which
 * reads that count frames later. Closing hands control back to C_Squad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.Collections;

public class M_ChangeEquip : ModelBase
{
    public V_ChangeEquip Viewer;
    public C_ChangeEquip Controler;
    /// <summary>
    /// Row controllers kept across equipInit calls; after a smaller fill, entries past itemNum stay
    /// in the list.
    /// </summary>
    private List<C_EquipBagItem> itemList;
    private int itemNum;
    public void init()
    {
        if (null == itemList)
        {
            itemList = new List<C_EquipBagItem>();
        }
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_Close_click", new EventData(this)));
    }

    /// <summary>
    /// C_Squad is shown again before this control is removed, so the squad screen is what remains.
    /// </summary>
    public void on_Close_click()
    {
        _root.MVCManagerInc.add_control("C_Squad", null);
        _root.MVCManagerInc.del_control("C_ChangeEquip");
    }



    public void equipInit(int type)
    {
        List<Goods> glist;
        // Types below 5 are equipment categories passed unchanged; from 5 up they become treasure
        // kinds by subtracting 4, so type 5 asks for treasure 1.
        if(type < 5)
        {
            Viewer.Title.text = _root.getLanguageByCode(10461);
            glist = _root.BagDataInc.getEquipsByCategory(type);
        }else{
            Viewer.Title.text = _root.getLanguageByCode(10462);
            glist = _root.BagDataInc.getTreasure(type-4);
        }
        glist = equipListSort(glist);
        
        int size = itemNum = glist.Count;

        int itemsize = itemList.Count;
        
        Transform mygrid = Viewer.Grid.transform;;
        for(int i=0;i<size;i++)
        {
            // Existing rows are refilled with the new goods; the second SetInfo argument is false
            // here and true for newly built rows.
            if(i<itemsize)
            {
                C_EquipBagItem item = itemList[i];
                item.Modeler.SetInfo(glist[i], false, 2);
            }else{
                // New rows are cloned from the template, put under the grid, named by index and
                // reset to zero position and unit scale so the grid sets their layout.
                Transform roleobj = UnityEngine.Object.Instantiate(Viewer.EquipItem) as Transform;
                roleobj.parent = mygrid;
                roleobj.gameObject.name = i.ToString();
                roleobj.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                roleobj.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                
                C_EquipBagItem item = new C_EquipBagItem();
                item.Build(roleobj.gameObject, this.transform);
                item.Modeler.SetInfo(glist[i], true, 2);

                itemList.Add(item);

            }
            
        }
        Viewer.Grid.repositionNow = true;
        StartCoroutine(palyAnimation());
    }

    /// <summary>
    /// Three end-of-frame waits give the grid, flagged with repositionNow, time to place rows
    /// before their y is read. Each row then moves to x 640 at its own y. Rows 0 to 7 tween over
    /// 0.3 seconds with a delay of 0.08 per index, so row 7 starts at 0.56 seconds; later rows jump
    /// there at once.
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
                // A start tangent of 2 and an end tangent of 0 make the move fast at first and
                // settle gently.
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

    /// <summary>
    /// Returns a new list: goods with a hero id above zero, then goods with hero id zero, each
    /// group ordered by stars and then strength level, highest first. Goods with any other hero id
    /// are not included.
    /// </summary>
    public List<Goods> equipListSort(List<Goods> goodslist)
    {
        List<Goods> newlist = new List<Goods>();
        Goods tmpGoods;
        foreach(Goods _goods in goodslist)
        {
            if(_goods.getHeroId() > 0)
            {
                newlist.Add(_goods);
            }
        }
        // index is the boundary between the hero-held group and the unheld group; each sort stays
        // on its side.
        int index = newlist.Count;
        foreach (Goods _goods in goodslist)
        {
            if (_goods.getHeroId() == 0)
            {
                newlist.Add(_goods);
            }
        }

        int ssize = newlist.Count;
        // Exchange sort: for each i, any later entry with more stars, or equal stars and a higher
        // strength level, is swapped into i. So slot i ends with the best entry from i onward:
        // stars 3, 5, 4 become 5, 3, 4, then 5, 4, 3.
        for (int i = index; i < ssize; i++)
        {

            for (int j = i + 1; j < ssize; j++)
            {
                bool flag = false;
                if (newlist[i].getStars() < newlist[j].getStars())
                {
                    flag = true;
                }
                else if (newlist[i].getStars() == newlist[j].getStars() && newlist[i].getStrengthlevel() < newlist[j].getStrengthlevel())
                {
                    flag = true;
                }
                

                if (flag)
                {
                    tmpGoods = newlist[j];
                    newlist[j] = newlist[i];
                    newlist[i] = tmpGoods;
                }
            }
            
        }

        // The same ordering is applied to the hero-held entries in 0 to index.
        for (int i = 0; i < index; i++)
        {
            for (int j = i + 1; j < index; j++)
            {
                bool flag = false;
                if (newlist[i].getStars() < newlist[j].getStars())
                {
                    flag = true;
                }
                else if (newlist[i].getStars() == newlist[j].getStars() && newlist[i].getStrengthlevel() < newlist[j].getStrengthlevel())
                {
                    flag = true;
                }
                

                if (flag)
                {
                    tmpGoods = newlist[j];
                    newlist[j] = newlist[i];
                    newlist[i] = tmpGoods;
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
