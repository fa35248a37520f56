/*
 * Lists the heroes a shop draw can give, split over three tabs. loadHeroIds reads one
 * comma-separated id list per row of sg_hero_view. Each tab change then queries sg_hero for that
 * tab's ids and fills a pool of ShopHeroIcon rows: existing rows are reused in order, new ones are
 * spawned when short, and extras are destroyed. currentTab is the state shared by setTab,
 * loadHeroDatas and the tab handler.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using SimpleJSON;

public class M_ShopPreview : ModelBase
{
    public V_ShopPreview Viewer;
    public C_ShopPreview Controler;

    /// <summary>
    /// One id string per tab, in the order rows come back from the descending-id query.
    /// </summary>
    private string[] heroIds;
    /// <summary>
    /// Icon rows currently shown, reused front to back by loadHeroDatas.
    /// </summary>
    private ArrayList controlList;
    private int currentTab;
    private string[] tips = new string[3];

    public void init()
    {
        controlList = new ArrayList();
        currentTab = 0;
        // loadHeroIds must run before setTab and loadHeroDatas, since it fills the tips and
        // heroIds they read.
        loadHeroIds();
        setTab(0);
        loadHeroDatas();

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));

        int length = Viewer.TabBtns.Length;
        for (int i =0;i < length;i++)
        {
            // Each tab button carries its own index as event data.
            Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_TabBtn_click", new EventData(this, null, i)));
        }
    }

    public void Destroy()
    {
    }

    public void on_close_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_ShopPreview");
    }

    public void on_TabBtn_click(EventData e)
    {
        int selectTab = (int)e.Data;
        // Clicking the tab already shown does nothing.
        if (selectTab != currentTab)
        {
            setTab(selectTab);
            loadHeroDatas();
        }
    }

    /// <summary>
    /// Swaps sprite names between the old and new tab so the selected look moves with the choice.
    /// On the first call from init both indices are 0, so the sprite stays as it was.
    /// </summary>
    private void setTab(int selectTab)
    {
        //选中Tab
        string tempStr = Viewer.TabBtnsSprite[currentTab].spriteName;
        string tempStr2 = Viewer.TabBtnsSprite[selectTab].spriteName;

        Viewer.TabBtnsSprite[currentTab].spriteName = tempStr2;
        currentTab = selectTab;
        Viewer.TabBtnsSprite[currentTab].spriteName = tempStr;
        Viewer.Tips.text = tips[currentTab];
    }

    private void loadHeroIds()
    {
        heroIds = new string[3];
        // Rows come highest id first, so the newest row fills tab 0.
        string sql = "SELECT * FROM sg_hero_view ORDER BY id desc";
        SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        int counter = 0;
        while (query.Step())
        {
            heroIds[counter] = (string) query.GetOneData()["drop_hero_ids"];
            counter++;
        }
        query.Release();

        tips[0] = _root.getLanguageByCode(10008);
        tips[1] = _root.getLanguageByCode(10009);
        tips[2] = _root.getLanguageByCode(10010);
    }

    private void loadHeroDatas()
    {
        List<string> safeIds = new List<string>();
        // Each id is parsed as an integer and written back, so only numeric entries reach the IN
        // list; for example, " 12, x,7" yields 12,7. A missing tab string is treated as empty.
        foreach (string idStr in (heroIds[currentTab] ?? string.Empty).Split(','))
        {
            int idValue;
            if (int.TryParse(idStr.Trim(), out idValue))
            {
                safeIds.Add(idValue.ToString());
            }
        }
        string sql = "SELECT id,name,color,stars,headpic,heromark FROM sg_hero WHERE id IN ("+string.Join(",", safeIds.ToArray())+") ORDER BY stars desc";
        SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        int controlCount = controlList.Count;
        ShopHeroIcon tempControl;

        // counter is the number of rows shown so far; rows beyond the existing pool get a new
        // icon, whose click listener is added once when it is created.
        int counter = 0;
        while (query.Step())
        {
            if (counter < controlCount)
            {
                tempControl = controlList[counter] as ShopHeroIcon;
            }
            else
            {
                Transform temp = Instantiate(Viewer.HeroIconMC) as Transform;
                temp.parent = Viewer.HeroIconParent;
                temp.localPosition = new Vector3(0f, 0f, 0f);
                temp.localScale = new Vector3(1f, 1f, 1f);
                tempControl = temp.GetComponent("ShopHeroIcon") as ShopHeroIcon;
                tempControl.addEventLisener();
                controlList.Add(tempControl);
            }
            tempControl.heroId = query.GetInteger("id").ToString();
            int stars = int.Parse(query.GetString("stars"));
            int color = int.Parse(query.GetString("color"));
            tempControl.Icon.spriteName = query.GetString("headpic");
            tempControl.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
            tempControl.Name.text = ColorBgUtil.getNameColorBgIndex(color) + query.GetString("name");
            int tag = int.Parse(query.GetString("heromark"));
            // A positive heromark shows a tag coloured by the hero's color, and zero or less hides
            // it. This matters because a reused icon would otherwise keep the previous tab's tag.
            if (tag > 0)
            {
                tempControl.Tag.spriteName = ColorBgUtil.getTagColorBgIndex(color);
                tempControl.Tag.gameObject.SetActive(true);
            }
            else
            {
                tempControl.Tag.gameObject.SetActive(false);
            }

            counter++;
        }
        query.Release();

        //如果没有降序到0那么就没有null啦
        controlCount--;
        for (; controlCount >= counter; controlCount--)
        {
            tempControl = controlList[controlCount] as ShopHeroIcon;
            DestroyImmediate(tempControl.gameObject);
            controlList.RemoveAt(controlCount);
        }

        // Runs after every tab change, so the list is re-laid out and scrolled back to its start.
        Viewer.Grid.Reposition();
        Viewer.Scrollview.ResetPosition();
    }
}
