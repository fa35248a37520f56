/*
 * Runs a level-based prize wheel. init wires the buttons, subscribes to the 31-1 and 31-3 server
 * replies and asks for the wheel data. Php_31_1 stores the wheel list and info, then fills the
 * labels and prize icons. The run button sends 31-3, whose reply stores the reward and new wheel
 * data and sets count, which Update spends frame by frame to spin the arrow. When the spin ends, a
 * coroutine opens the reward window, and closing that window refreshes the labels and icons from
 * the data the reply stored.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class M_LevelTurntable : ModelBase
{
    public V_LevelTurntable Viewer;
    public C_LevelTurntable Controler;

    private JSONArray levelwheellist;
    private JSONNode levelwheelinfo;
    private List<C_CommonIcon> IconList;
    private RewardData reward;
    /// <summary>
    /// Wheel index the selection effect ended on after the last spin; the next spin's step count is
    /// measured from it.
    /// </summary>
    private int lastSelectIndex = 0;
    /// <summary>
    /// Spin steps still to run. Update spins only while this is above zero, and the arrow turns
    /// this many degrees per frame, so the spin slows as it runs down.
    /// </summary>
    private int count = 0;
    private int angle = 0;
    /// <summary>
    /// Arrow degrees gathered since the effect last stepped, starting at 5; reaching 65 moves the
    /// effect one 60-degree step.
    /// </summary>
    private int selectangle = 5;

    public void init()
    {
        lastSelectIndex = 0;
        IconList = new List<C_CommonIcon>();
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.RewardBtn.onClick.Add(new EventDelegate(this, "on_RewardBtn_click", new EventData(this, null)));
        Viewer.RunBtn.onClick.Add(new EventDelegate(this, "on_RunBtn_click", new EventData(this, null)));

        // Handlers are registered before the first request is sent, so its reply is received.
        EventCenter.instance().asyn_add(this, "Php_31_1");
        EventCenter.instance().asyn_add(this, "Php_31_3");

        LevelTurntable();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_31_1");
        EventCenter.instance().remove(this, "Php_31_3");
    }

    void Update()
    {
        // Each frame turns the arrow by count degrees; once 60 more degrees have gathered, the
        // effect jumps one 60-degree step and count drops by one. For example, count 68 turns the
        // arrow 68 degrees in one frame and takes selectangle from 5 to 73, so the effect steps,
        // count becomes 67 and selectangle becomes 13.
        if (count > 0)
        {
            angle = count;
            selectangle += angle;
            Viewer.Arror.Rotate(0, 0, -angle);
            if (selectangle >= 65)
            {
                count--;
                Viewer.SelectEffect.Rotate(0, 0, -60);
                selectangle -= 60;
                if (count == 0)
                {
                    // Resetting to 5 starts the next spin from the same offset; the reward window
                    // opens only once all steps are spent.
                    selectangle = 5;
                    StartCoroutine(rewardwindow());
                }
            }
        }
    }

    private void LevelTurntable()
    {
        JSONNode node = new JSONClass();
        node["code"] = "31-1";
        node["data"] = "";
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void Php_31_1(EventData e)
    {
        var content = (e.Data as JSONNode)["content"];
        levelwheellist = content["levelwheellist"] as JSONArray;
        levelwheelinfo = content["levelwheelinfo"];
        setTipsInfo();
        setTableInfo();
    }

    public void on_RewardBtn_click(EventData e)
    {
        // Needs levelwheellist from an earlier 31-1 or 31-3 reply; the preview builds its rows
        // from it.
        C_TurntablePreview control = new C_TurntablePreview();
        _root.MVCManagerInc.add_control("C_TurntablePreview", control);
        control.Modeler.setInfo(levelwheellist);
    }

    public void on_close_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_LevelTurntable");
    }

    public void on_RunBtn_click(EventData e)
    {
        JSONNode node = new JSONClass();
        node["data"] = new JSONClass();
        node["code"] = "31-3";
        // The request carries the level the wheel currently shows.
        node["data"]["level"] = levelwheelinfo["currentlevel"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void Php_31_3(EventData e)
    {
        var content = (e.Data as JSONNode)["content"];
        reward = new RewardData();
        reward.init(_root, content["rewards"]);
        _root.RefreshPurse(content["purse"]);
        levelwheellist = content["levelwheellist"] as JSONArray;
        levelwheelinfo = content["levelwheelinfo"];

        // levelwheelindex is the wheel position that won.
        var level = content["levelwheelindex"].AsInt;

        // UnClickObj stays shown through the spin and is hidden again by rewardwindow.
        Viewer.UnClickObj.SetActive(true);

        // Sixty steps make ten full turns of six 60-degree steps, six more make an eleventh turn,
        // and level minus lastSelectIndex lands the effect on the won index. With lastSelectIndex
        // 4 and level 1, count is 60 + 3 = 63; 63 mod 6 = 3 steps from index 4 wraps through 5 and
        // 0 to index 1.
        count = 5 * 12 + (6 - lastSelectIndex + level);

        lastSelectIndex = level;

        // With zero spins left, the reply also triggers an 11-4 request, the same one the level-up
        // window sends.
        if (levelwheelinfo["remainnums"].AsInt == 0)
        {
            JSONNode node = new JSONClass();
            node["code"] = "11-4";
            node["data"] = "";
            _root.NetProxyInc.send_to_socket_php(node, false);
        }
    }

    IEnumerator rewardwindow()
    {
        // The short wait lets the final step show before the blocker is removed and the reward
        // window covers the wheel.
        yield return new WaitForSeconds(0.3f);
        Viewer.UnClickObj.SetActive(false);
        var tempMc = Instantiate(Viewer.RewardMC) as Transform;
        tempMc.parent = Viewer.gameObject.transform;
        tempMc.localPosition = Vector3.zero;
        tempMc.localScale = Vector3.one;
        var rewardControl = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", rewardControl);
        rewardControl.Build(tempMc.gameObject, this.transform);
        rewardControl.Modeler.setInfo(reward);
        // The labels only pick up the data stored by Php_31_3 here, when the reward window closes.
        rewardControl.Modeler.OnCloseClick = new M_RewardWindow.OnClose(onRewardClose);
    }

    void onRewardClose()
    {
        setTipsInfo();
        setTableInfo();
    }

    void setTipsInfo()
    {
        Viewer.PerLevel.text = levelwheelinfo["perlevel"].Value;
        Viewer.LeftCount.text = string.Format(_root.getLanguageByCode(10620), levelwheelinfo["remainnums"].AsInt);
        Viewer.NextLevel.text = "Lv." + levelwheelinfo["nextlevel"].Value;
    }

    void setTableInfo()
    {
        // This local count shadows the spin counter field, which is left as is.
        var count = levelwheellist.Count;
        for (var i = 0; i < count; i++)
        {
            // Only the list entry whose level matches currentlevel supplies the prize icons.
            if (levelwheellist[i]["level"].AsInt == levelwheelinfo["currentlevel"].AsInt)
            {
                // rewarddata is a comma-separated list with one entry per icon, placed under
                // ItemParents in order.
                var rewardData = levelwheellist[i]["rewarddata"].Value.Split(',');
                var length = rewardData.Length;
                // The first fill builds one icon per entry; later fills reuse IconList by index
                // and only replace each icon's reward.
                if (IconList.Count == 0)
                {
                    for (int j = 0; j < length; j++)
                    {
                        var itemMc = Instantiate(Viewer.IconItem) as Transform;
                        itemMc.parent = Viewer.ItemParents[j];
                        itemMc.localPosition = Vector3.zero;
                        itemMc.localScale = Vector3.one;
                        var item = new C_CommonIcon();
                        item.Build(itemMc.gameObject, this.transform);
                        item.Modeler.setRewardInfo(rewardData[j]);

                        IconList.Add(item);
                    }
                }
                else
                {
                    for (int j = 0; j < length; j++)
                    {
                        IconList[j].Modeler.setRewardInfo(rewardData[j]);
                    }
                }
            }
        }
    }
}
