/*
 * Runs a daily recharge gift screen over one server call, 38-15, whose data type selects loading
 * (1) or claiming (2). init subscribes to the replies and sends the load request. Php_38_15 greys
 * the claim button when status is false, then branches on the reply tag. Tag 1 fills the dates,
 * gold progress, countdown, day previews and today's rewards, and tag 2 refreshes the purse and
 * opens a reward popup. Clicking a preview opens a detail window whose icons are held in
 * rewardList until it closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class M_RechargeGift : ModelBase {

    public C_RechargeGift Controler;
    public V_RechargeGift Viewer;

    /// <summary>
    /// Icons in the detail window, kept so that destroyRewardWindow can destroy them on close.
    /// </summary>
    private List<C_CommonIcon> rewardList = new List<C_CommonIcon>();
    /// <summary>
    /// Preview items in day order, kept for the staggered tween.
    /// </summary>
    private List<Transform> previewList = new List<Transform>();
    /// <summary>
    /// Daily entries from the last tag 1 reply, where index 0 is day 1.
    /// </summary>
    private JSONArray jsonList;
    /// <summary>
    /// Seconds left, shown and decremented once per second by countTime.
    /// </summary>
    private int remainTime;
    private static Dictionary<String, int> jr;

    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_38_15");
        EventCenter.instance().asyn_add(this, "Php_38_15_error");
        Viewer.WindowCloseBtn.onClick.Add(new EventDelegate(this, "closeRewardWindow", new EventData(this, null)));
        Viewer.WindowConfirmBtn.onClick.Add(new EventDelegate(this, "closeRewardWindow", new EventData(this, null)));
        Viewer.GetBtn.onClick.Add(new EventDelegate(this, "on_Get_click", new EventData(this, null)));
        // The load request goes out only after the listeners above are registered, so its reply
        // has a handler.
        sendPhpMessage();
    }

    public void Destroy()
    {
        // Pairs with the asyn_add calls in init so the event center stops calling this model once
        // the screen is gone.
        EventCenter.instance().remove(this, "Php_38_15");
        EventCenter.instance().remove(this, "Php_38_15_error");
    }

    // 关闭领取奖励弹窗
    private void closeRewardWindow()
    {
        Viewer.RewardScrollview.ResetPosition();
        destroyRewardWindow();
    }

    // 发送领取奖励信息
    private void on_Get_click()
    {
        JSONNode _data = new JSONClass();
        _data["code"] = "38-15";
        _data["data"]["type"] = "2";
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }

    // 发送读取数据信息
    private void sendPhpMessage()
    {
        JSONNode _data = new JSONClass();
        _data["code"] = "38-15";
        _data["data"]["type"] = "1";
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }

    private void Php_38_15(EventData e)
    {
        JSONNode _info = e.Data as JSONNode;
        string _tag = (string)_info["content"]["tag"];
        bool _status = _info["content"]["status"].AsBool;
        int todaygold = _info["content"]["todaygold"].AsInt;
        int maxgold = _info["content"]["maxgold"].AsInt;

        if (!_status)
        {
            getBtnChangeGray();
            // When claiming is unavailable, the label depends on whether today's gold is within
            // maxgold, and an equal amount counts as within.
            if (todaygold <= maxgold)
            {
                Viewer.GetText.text = _root.getLanguageByCode(10564);
            }   
            else
            {
                Viewer.GetText.text = _root.getLanguageByCode(10565);
            }
                
        }
        switch (_tag)
        {
            case "1":
                jsonList = _info["content"]["rechargelist"] as JSONArray;
                setUI(_info);
                setPreviewList(jsonList);
                int day = _info["content"]["drawindex"].AsInt;
                setCurrentReward(day);
                break;
            case "2":
                _root.RefreshPurse(_info["content"]["purse"]);
                RewardData rewardData = new RewardData();
                JSONNode rewards = _info["content"]["rewards"];
                rewardData.init(_root, rewards);
                // The popup is parented under the NGUI root rather than this screen. It is
                // registered as C_RewardWindow before being built and filled.
                Transform popWindow = (Transform)Instantiate(Viewer.RewardMC);
                popWindow.parent = SceneConfig.instance().NGUIRoot.transform;
                popWindow.localPosition = Vector3.zero;
                popWindow.localScale = Vector3.one;
                C_RewardWindow window = new C_RewardWindow();
                _root.MVCManagerInc.add_control("C_RewardWindow", window);
                window.Build(popWindow.gameObject, this.transform);
                window.Modeler.setInfo(rewardData);
                break;
        }
    }
    // 设置按钮状态为无法领取
    private void getBtnChangeGray()
    {
        // Disabling the collider stops the clicks, and the colour change is only visual.
        Viewer.GetBtn.GetComponent<BoxCollider>().enabled = false;
        Viewer.GetBtn.GetComponent<UISprite>().color = Color.blue;
    }

    // 设置UI
    private void setUI(JSONNode jsonData)
    {
        // Times arrive as numeric strings, and Int64.Parse throws if either one is not a whole
        // number.
        string startTime = DateTimeUtil.time_to_string_e8(System.Int64.Parse(jsonData["content"]["starttime"]));
        string endTime = DateTimeUtil.time_to_string_e8(System.Int64.Parse(jsonData["content"]["endtime"]));
        Viewer.StartTime.text = startTime + _root.getLanguageByCode(10566) + endTime;
        Viewer.Tips.text = jsonData["content"]["maxgold"].Value;
        // NGUI colour tags render today's gold in red and the slash and maxgold in green.
        Viewer.RechargeGold.text = "[ff0000]" + (string)jsonData["content"]["todaygold"] + "[00ff00]/" + (string)jsonData["content"]["maxgold"];
        remainTime = jsonData["content"]["remaintime"].AsInt;
        // Cancelling first keeps a repeated tag 1 reply from starting a second countdown, because
        // CancelInvoke stops every pending invoke on this component.
        CancelInvoke();
        InvokeRepeating("countTime", 0, 1f);
    }
 
    private string getFormatTime(long time)
    {
        return DateTimeUtil.time_to_string_e8(time);
    }
    private void countTime()
    {
        // Each tick shows the value and then decrements it. With remainTime 2, it shows 2 at once,
        // 1 a second later, and hides on the third tick.
        if(remainTime <= 0)
        {
            CancelInvoke();
            Viewer.RemainTime.gameObject.SetActive(false);
        }
        else
        {
            Viewer.RemainTime.text = StringUtil.getFormatTimeCN1(remainTime);
            remainTime--;
        }     
    }


    // 设置预览
    private void setPreviewList(JSONArray jsonArray)
    {
        for(int i = 0; i < jsonArray.Count; i++)
        {
            Transform t = (Transform)Instantiate(Viewer.PreviewItem);
            previewList.Add(t);
            t.parent = Viewer.PreviewScrollview.transform;
            t.localScale = Vector3.one;
            // Every item starts at x -330 and tweens to its own slot in setItemAnimation.
            t.localPosition = new Vector3 (-330, -10, 0);
            RechargeGiftPreviewItem mc = t.GetComponent<RechargeGiftPreviewItem>();
            // Days passed to the items are 1-based.
            mc.init(i + 1);
        }
        setPreviewListAnimation();
    }

    private void setPreviewListAnimation()
    {
        for(int i = 0;i < previewList.Count; i++)
        {
            setItemAnimation(previewList[i], i);
        }
    }

    private void setItemAnimation(Transform item,int index)
    {
        // Item i moves to x = -200 + 130*i over 0.15*(i+1) seconds. For example, index 2 reaches x
        // 60 after 0.45 s, so the items arrive one after another.
        TweenPosition.Begin(item.gameObject, 0.15f * (index + 1), new Vector3(-200 + index * 130, -10, 0));
    }

    public void previewListOnClick(int day)
    {
        // Preview items report 1-based days, while jsonList is 0-based.
        setRewardWindow(day - 1);
    }

    private void setRewardWindow(int index)
    {
        Viewer.rewardWindow.SetActive(true);
        JSONArray rewardsArray = jsonList[index]["data"] as JSONArray;
        int rewardCount = rewardsArray.Count;
        string rewards;
        for (int i = 0; i < rewardCount; i++)
        {
            rewards = rewardsArray[i]["rewards"];
            Transform t = (Transform)Instantiate(Viewer.WindowItem);
            t.parent = Viewer.WindowGrid.transform;
            t.localScale = Vector3.one;
            t.localPosition = Vector3.zero;
            C_CommonIcon c = new C_CommonIcon();
            c.Build(t.gameObject, this.transform);
            c.Modeler.setRewardInfo(rewards);
            // Only these detail icons are tracked. The icons from setCurrentReward stay on screen.
            rewardList.Add(c);
        }
        Viewer.WindowGrid.Reposition();
    }

    private void destroyRewardWindow()
    {
        Viewer.rewardWindow.SetActive(false);
        foreach (C_CommonIcon mc in rewardList)
        {
            mc.Destroy();
        }
        rewardList.Clear();
    }

    // 设置奖励
    private void setCurrentReward(int day)
    {
        // drawindex is 1-based like the preview days, and it replaces $X$ in the language text.
        Viewer.Day.text = _root.getLanguageByCode(10439).Replace("$X$", day.ToString());
        JSONArray rewardsArray = jsonList[day - 1]["data"] as JSONArray;
        int rewardCount = rewardsArray.Count;
        string rewards;
        for (int i = 0; i < rewardCount; i++)
        {   
            rewards = rewardsArray[i]["rewards"];
            Transform t = (Transform)Instantiate(Viewer.WindowItem);
            t.parent = Viewer.Grid.transform;
            t.localScale = Vector3.one;
            t.localPosition = Vector3.zero;
            C_CommonIcon c = new C_CommonIcon();
            c.Build(t.gameObject, this.transform);
            c.Modeler.setRewardInfo(rewards);
        }
        Viewer.Grid.Reposition();
    }
}
