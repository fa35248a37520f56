/*
 * Renders one settlement row. setRewardInfo splits a reward string into currency amounts, which go
 * to labels, and item rewards, which become icons in a grid, then sizes the row background by the
 * icon count and returns the experience amount. setLevelProgress then fills the count label,
 * level, bar width and level-up mark.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections.Generic;

public class M_FightSettlementItem : ModelBase
{
    public V_FightSettlementItem Viewer;
    public C_FightSettlementItem Controler;
    private static Dictionary<string, int> hm;
    public M_FightSettlementItem()
    {
    }

    public void init()
    {
    }

    /// <summary>
    /// Entries are comma-separated and each is split on "|": a first field of "1" marks a currency
    /// with subtype and amount, and anything else is passed whole to a new icon. Returns 0 when no
    /// experience entry is present.
    /// </summary>
    public int setRewardInfo(string rewardstr)
    {
        bool flag = false;
        string[] rewardList = rewardstr.Split(",".ToCharArray());
        int l = rewardList.Length;
        string info;
        Transform _g;

        Transform p = Viewer.Grid.transform;

        C_CommonIcon tempC;
        string[] me;
        int exp = 0;
        int rewardtotal = 0;
        for (int j = 0; j < l; j++)
        {
            info = rewardList[j];
            me = info.Split("|".ToCharArray());
            // Under type "1", subtypes other than 0, 2 and 3 are ignored.
            if (me[0] == "1")
            {
                switch (me[1])
                {
                    case "0":
                        //金币
                        Viewer.Coin.text = me[2];
                        break;                    
                    case "3":
                        //将魂
                        Viewer.HeroSoul.text = me[2];
                        break;
                    case "2":
                        //泡点数
                        exp = int.Parse(me[2]);
                        Viewer.Exp.text = me[2];
                        break;
                }
            }
            else
            {
                rewardtotal++;
                flag = true;
                _g = Instantiate(Viewer.RewardMC) as Transform;
                _g.parent = p;
                _g.localPosition = Vector3.zero;
                _g.localScale = Vector3.one;

                tempC = new C_CommonIcon();
                tempC.Build(_g.gameObject, transform);
                tempC.Modeler.setRewardInfo(info);
            }

        }

        // The item area shows only when at least one icon was added, and the grid is repositioned
        // after all icons exist.
        Viewer.RewardItemObj.SetActive(flag);
        Viewer.Grid.Reposition();

        if (rewardtotal > 0)
        {
            // Three icons per row: 4 icons give ceil(4 / 3) = 2 rows, so 250 + 2 * 125 = 500; 1
            // icon gives 375.
            Viewer.Bg.height = 250 + Mathf.CeilToInt(rewardtotal / 3f) * 125;
        }
        else
        {
            Viewer.Bg.height = 230;
        }

        return exp;
    }

    /// <summary>
    /// progress is a pixel width, 0 to 188 as computed by the caller.
    /// </summary>
    public void setLevelProgress(string counttip, int level, int progress, bool showLevelUp)
    {
        Viewer.Counts.text = counttip;
        Viewer.Level.text = level.ToString();
        Viewer.ExpProgress.width = progress;
        Viewer.LevelUpObj.SetActive(showLevelUp);
    }

}
