/*
 * Drives the difficulty panel for one stage. setInfo lays out up to three tiers from the stage
 * JSON, with stars, remaining daily attempts, sweep timers and drop icons, and shrinks the
 * backgrounds by how many tiers and drops are hidden. Buttons send messages to C_CopyPoint for a
 * single battle, a multiple battle, closing or resetting the count. The fields left and
 * todayresetnums, set by setInfo and refresh_reset, decide whether a fight click battles or opens
 * the reset prompt and what the reset tip shows.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class M_PointDifficult : ModelBase
{
    public V_PointDifficult Viewer;
    public C_PointDifficult Controler;
    /// <summary>
    /// maxfight minus todaynums; zero or less means no attempts remain.
    /// </summary>
    private int left;
    /// <summary>
    /// Resets already used today; show_reset bases its cost on it.
    /// </summary>
    private int todayresetnums;
    public M_PointDifficult()
    {
    }

    /// <summary>
    /// Each fight and sweep listener carries its tier index j in EventData, which reaches
    /// C_CopyPoint as e.Data; MupFight must be at least as long as Fight.
    /// </summary>
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        for (int j = 0; j < Viewer.Fight.Length; j++)
        {
            Viewer.Fight[j].onClick.Add(new EventDelegate(this, "on_fight_click", new EventData(this, null, j)));
            Viewer.MupFight[j].onClick.Add(new EventDelegate(this, "on_tenfight_click", new EventData(this, null, j)));
        }

        Viewer.ResetBtn.onClick.Add(new EventDelegate(this, "on_ResetBtn_click", new EventData(this, null)));
        Viewer.ConfirmResetBtn.onClick.Add(new EventDelegate(this, "on_ConfirmResetBtn_click", new EventData(this, null)));
        Viewer.CancelResetBtn.onClick.Add(new EventDelegate(this, "on_CancelResetBtn_click", new EventData(this, null)));

    }

    /// <summary>
    /// multime above 0 is a remaining sweep time, formatted and shown in place of the attempt
    /// labels.
    /// </summary>
    public void setInfo(JSONNode info, int multime)
    {
        Viewer.Name.text = (string)info["name"];
        Viewer.CostPhy.text = (string)info["physical0"];
        Viewer.Icon.spriteName = (string)info["headicon"];
        int maxfight = info["maxfight"].AsInt;
        int todaynums = info["todaynums"].AsInt;
        todayresetnums = info["todayresetnums"].AsInt;
        // For example maxfight 10 and todaynums 3 give left 7 and the label "7/10".
        left = maxfight - todaynums;
        // Same two boss layouts as the map node, but with the background at depth 37.
        if (maxfight == 5)
        {
            Viewer.IconBg.spriteName = "a006a";
            Viewer.IconBg.MakePixelPerfect();
            Viewer.IconBg.width = 108;
            Viewer.IconBg.height = 108;
            Viewer.IconBg.depth = 37;
            Viewer.Icon.transform.localPosition = Vector3.zero;
            Viewer.Icon.width = 120;
            Viewer.Icon.height = 120;
            Viewer.BossTag.gameObject.SetActive(true);
        }
        else if (maxfight == 10)
        {
            Viewer.IconBg.spriteName = "a006a";
            Viewer.IconBg.MakePixelPerfect();
            Viewer.IconBg.width = 90;
            Viewer.IconBg.height = 90;
            Viewer.IconBg.depth = 37;
            Viewer.Icon.transform.localPosition = Vector3.zero;
            Viewer.BossTag.gameObject.SetActive(true);
            Viewer.BossTag.width = 100;
            Viewer.BossTag.height = 38;
            Viewer.BossTag.transform.localPosition = new Vector3(0, -40, 0);
        }
        Viewer.IconBg.MakePixelPerfect();

        Viewer.TodayNums.text = left + "/" + maxfight;
        // Text 10003 holds a $X$ placeholder that receives the capped attempt count.
        string maxFightinfo = _root.getLanguageByCode(10003);
        int passnums = info["passtimes"].AsArray.Count;
        int hidenums = 0;
        if (multime > 0)
        {
            setTime(StringUtil.getFormatTime(multime));
            activeMulpCount(true);
        }else{
            activeMulpCount(false);
        }
        // Per tier with winstar 1: passnums > i means passed, so the star is white and attempts
        // show; passnums < i locks the tier by greying it and disabling its fight collider;
        // passnums == i leaves the fight button open but hides sweep. With passnums 1, tier 0 is
        // passed, tier 1 is playable and tier 2 is locked.
        for (int i = 0; i < 3; i++)
        {
            if (info["winstar" + i].AsInt == 1)
            {
                Viewer.Stars[i].gameObject.SetActive(true);
                if (passnums > i)
                {
                    Viewer.Stars[i].color = Color.white;
                    // With no attempts left, a passed tier loses its sweep button and the reset
                    // button appears.
                    if (left <= 0)
                    {
                        Viewer.MupFight[i].gameObject.SetActive(false);
                        Viewer.ResetBtn.gameObject.SetActive(true);
                    }
                    // Shown count is capped at 10: left 7 shows 7 and left 15 shows 10.
                    Viewer.Maxfights[i].text = maxFightinfo.Replace("$X$", Mathf.Min(left, 10).ToString());
                    Viewer.DiffStars[i].color = Color.white;
                }
                else if (passnums < i)
                {
                    Viewer.Gray[i].ChangeGrey();
                    ((BoxCollider)Viewer.Fight[i].transform.GetComponent("BoxCollider")).enabled = false;
                    Viewer.MupFight[i].gameObject.SetActive(false);
                }
                else
                {
                    Viewer.MupFight[i].gameObject.SetActive(false);
                }
                Viewer.Coppers[i].text = (string)info["copper" + i];
                Viewer.Souls[i].text = (string)info["soul" + i];
            }
            else
            {
                // hidenums counts tiers whose winstar flag is not 1; each one removes 122 pixels
                // of height below.
                hidenums++;
                Viewer.Stars[i].gameObject.SetActive(false);
                Viewer.DiffObjs[i].gameObject.SetActive(false);
            }
        }
        
        int droplength = 0;
        //掉落需要添加道具图标信息
        string dropinfo = (string)info["dropinfo"];
        // An empty drop string hides the drop area and frees 180 pixels of height.
        if (dropinfo == string.Empty)
        {
            droplength = 180;
            Viewer.DropObj.gameObject.SetActive(false);
        }
        else
        {
            setDropInfo(dropinfo);
        }
        // With drops shown and one tier hidden: BgObj 854 - 122 = 732, TopObj y 285 - 61 = 224,
        // DropObj y 39, DiffBgObj height 250 and y 16 - 61 = -45.
        Viewer.BgObj.height = 854 - (droplength + hidenums * 122);
        Viewer.TopObj.localPosition = new Vector3(0, 285 - (droplength + hidenums * 122) / 2, 0);
        Viewer.DropObj.localPosition = new Vector3(0, 100 - hidenums * 61, 0);
        Viewer.DiffBgObj.height = 372 - (hidenums) * 122;
        Viewer.DiffBgObj.transform.localPosition = new Vector3(0, 16 + droplength / 2 - hidenums * 61, 0);
    }


    /// <summary>
    /// Each comma-separated entry gives an item id before its first "|"; ids the bag data cannot
    /// resolve are skipped, and each found item gets an icon whose background color comes from its
    /// color index.
    /// </summary>
    private void setDropInfo(string dropinfo)
    {
        string[] dropiteminfo = dropinfo.Split(",".ToCharArray());
        int countnums = dropiteminfo.Length;
        Transform p = Viewer.RewardGrid.transform;

        for (int j = 0; j < countnums; j++)
        {
            JSONNode iteminfo = _root.BagDataInc.getItemInfoById(dropiteminfo[j].Split("|".ToCharArray())[0]);
            if (iteminfo != null)
            {
                int star = iteminfo["stars"].AsInt;
                int color1 = iteminfo["color"].AsInt;

                string _gc = ColorBgUtil.getBgColor1ByIndex(color1);           

                Transform t = Instantiate(Viewer.RewardMC) as Transform;
                t.name = "icon";
                t.parent = p;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;

                C_CommonIcon drit = new C_CommonIcon();
                drit.Build(t.gameObject, transform);
                drit.Modeler.setUIInfo(3, (string)iteminfo["icon1"], _gc, star, (string)iteminfo["name"], string.Empty, iteminfo);
            }
        }

        Viewer.RewardGrid.Reposition();
    }

    /// <summary>
    /// Rereads counts after a reset and, for passed tiers, rewrites the attempt label and brings
    /// back sweep while hiding reset when attempts remain. Locked tiers and stars are left as
    /// setInfo set them.
    /// </summary>
    public void refresh_reset(JSONNode info)
    {
        int passnums = info["passtimes"].AsArray.Count;
        int maxfight = info["maxfight"].AsInt;
        int todaynums = info["todaynums"].AsInt;
        todayresetnums = info["todayresetnums"].AsInt;
        left = maxfight - todaynums;
        Viewer.TodayNums.text = left + "/" + maxfight;
        string maxFightinfo = _root.getLanguageByCode(10003);
        for (int i = 0; i < 3; i++)
        {
            if (info["winstar" + i].AsInt == 1 && passnums > i )
            {
                Viewer.Maxfights[i].text = maxFightinfo.Replace("$X$", Mathf.Min(left, 10).ToString());
                if (left > 0)
                {
                    Viewer.MupFight[i].gameObject.SetActive(true);
                    Viewer.ResetBtn.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Writes the same time text into all three tiers; the view arrays need at least three entries.
    /// </summary>
    public void setTime(string time)
    {
        for (int i = 0; i < 3; i++)
        {
            Viewer.MulpTimes[i].text = time;
        }
    }

    /// <summary>
    /// Attempt labels and sweep timers are shown one or the other, never both, in every tier.
    /// </summary>
    public void activeMulpCount(bool active)
    {
        for (int i = 0; i < 3; i++)
        {
            Viewer.Maxfights[i].gameObject.SetActive(!active);
            Viewer.MulpTimes[i].gameObject.SetActive(active);
        }
    }

    public void on_close_click(EventData e)
    {
        _root.MVCManagerInc.send("C_CopyPoint", "closePointDiff");
    }

    public void on_CancelResetBtn_click(EventData e)
    {
        Viewer.ResetObj.SetActive(false);
    }

    public void on_ResetBtn_click(EventData e)
    {
        show_reset();
    }

    /// <summary>
    /// Hides the prompt right after sending the reset request; the new counts are not applied here.
    /// </summary>
    public void on_ConfirmResetBtn_click(EventData e)
    {
        _root.MVCManagerInc.send("C_CopyPoint", "resetFightCount");
        Viewer.ResetObj.SetActive(false);
    }

    /// <summary>
    /// The cost tip is written only when the bag has no goods with item id 60014: cost is
    /// (todayresetnums + 1) * 10, so after two resets it is 30. Otherwise Tips keeps its earlier
    /// text.
    /// </summary>
    private void show_reset()
    {
        System.Collections.Generic.List<Goods> itemList = _root.BagDataInc.getGoodsByItemId(60014);
        if (itemList.Count == 0)
        {
            string tip = _root.getLanguageByCode(10539);
            int cost = (todayresetnums + 1) * 10;
            Viewer.Tips.text = tip.Replace("$X$",cost.ToString());
        }
        Viewer.ResetObj.SetActive(true);
    }

    /// <summary>
    /// With no attempts left, a fight click opens the reset prompt instead of battling.
    /// </summary>
    public void on_fight_click(EventData e)
    {
        if (left <= 0)
        {
            show_reset();
        }
        else
        {
            _root.MVCManagerInc.send("C_CopyPoint", "battleOnce", e.Data);
        }
    }

    /// <summary>
    /// A multiple battle needs level 30 or more, or vip 2 or more; otherwise text 10540 is shown as
    /// a system tip.
    /// </summary>
    public void on_tenfight_click(EventData e)
    {
        if (_root.UserInfo["level"].AsInt >= 30 || _root.UserInfo["vip"].AsInt >= 2)
        {
            _root.MVCManagerInc.send("C_CopyPoint", "battleMultiple", e.Data);
        }else
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10540));            
        }
    }
}
