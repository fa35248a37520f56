/*
 * Runs the limited-time exchange window. init binds the preview buttons, subscribes to 38-12
 * replies and sends a type-1 38-12 request. The reply handler stores the reward preview strings,
 * starts a per-second countdown to the end time, shows the start and end dates and fills four
 * exchange entries: two hero soul and two treasure. The preview panel builds its hero soul and
 * treasure icon lists from the stored strings the first time it opens.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class M_LimitExchange : ModelBase 
{
    public V_LimitExchange Viewer;
    public C_LimitExchange Controler;

    private string exchangeType = string.Empty;
    private int requestType = 0;
    private int requestIndex = 0;
    private int remainsTime = 0;
    /// <summary>
    /// Set to 1 when a request goes out and back to 0 once its reply is handled; replies arriving
    /// while it is 0 are ignored.
    /// </summary>
    private int mark = 0;
    private JSONNode rewardStrs;
    /// <summary>
    /// Becomes 1 after the preview lists are first built, so later openings reuse them.
    /// </summary>
    private int mark2 = 0;

    public JSONNode tempDatas;
    public List<C_LimitExchangeItem> limitExchangeItems;

    public void init()
    {
        limitExchangeItems = new List<C_LimitExchangeItem>();
        Viewer.ClosePreviewBtn.onClick.Add(new EventDelegate(this, "on_ClosePreviewBtn_click", new EventData(this, null)));
        Viewer.PreviewBtn.onClick.Add(new EventDelegate(this,"on_PreviewBtn_click", new EventData(this, null)));

        EventCenter.instance().asyn_add(this, "Php_38_12");

        exchangeInit();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_12");
    }

    public void on_ClosePreviewBtn_click(EventData e)
    {
        Viewer.RewardPreview.active = false;
    }

    public void on_PreviewBtn_click(EventData e)
    {
        Viewer.RewardPreview.active = true;
        // The scroll view is reset each time the panel opens, even when the lists already exist.
        Viewer.ListScrollView.ResetPosition();

        if (mark2 == 1)
            return;
        mark2 = 1;
        herosoulPreview();
        treasurePreview();

    }

    public void phpRequest()
    {
        mark = 1;
        JSONClass node = new JSONClass();
        node["code"] = "38-12";
        node["data"] = new JSONClass();
        node["data"]["type"].AsInt = requestType;
        node["data"]["exchangetype"] = exchangeType;
        node["data"]["index"].AsInt = requestIndex;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void exchangeInit()
    {
        requestType = 1;
        phpRequest();
    }

    public void Php_38_12(EventData e)
    {
        if (mark == 0)
            return;
        var content = (e.Data as JSONNode)["content"];
        rewardStrs = content["rewardlist"];
        var startTime = content["starttime"].AsInt;
        var endTime = content["endtime"].AsInt;
        DateTime currentTime = DateTime.Now;
        // Seconds since 1970 for the current moment; both sides are local time, so the difference
        // works out to a Unix timestamp. With endtime 1000 seconds past it, remainsTime is 1000.
        long ts_n = (long)(currentTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()).TotalSeconds;
        remainsTime = (int)(endTime - ts_n);
        if (remainsTime > 0)
            InvokeRepeating("remainCountTime", 0, 1);
        setActivityTime(startTime, endTime);
        JSONNode herosoulData = content["exchangelist"]["herosoul"];
        JSONNode treasureData = content["exchangelist"]["treasure"];
        // Item filling runs as a coroutine so the scroll view can be reset after the grid lays
        // out.
        StartCoroutine(setItemList(herosoulData, treasureData));
        mark = 0;
    }

    public IEnumerator setItemList(JSONNode _herosoul,JSONNode _treasure)
    {
        var itemParent = Viewer.ItemGrid.transform;
        JSONNode itemInfo = null;
        C_LimitExchangeItem itemC = null ;
        var length = limitExchangeItems.Count;
        // Always four entries: slots 0 and 1 take herosoul[0] and [1], and slots 2 and 3 take
        // treasure[0] and [1].
        for(int i=0;i<4;i++)
        {
            // Entries built for an earlier reply are reused and only given new data; missing ones
            // are instantiated, linked back to this model and stored.
            if(i<length)
            {
                
                if(i<2)
                {
                    itemInfo = _herosoul[i];
                }
                else
                {
                    itemInfo = _treasure[i-2];
                }
                itemC = limitExchangeItems[i];
                itemC.Modeler.setInfo(itemInfo,i);
            }
            else
            {
                
                var tempT =Instantiate(Viewer.ItemT) as Transform;
                tempT.name = "item"+i;
                tempT.parent = itemParent;
                tempT.localPosition = Vector3.zero;
                tempT.localScale = Vector3.one;
                itemC = new C_LimitExchangeItem();
                itemC.Build(tempT.gameObject,this.transform);
                if(i<2)
                {
                    itemInfo = _herosoul[i];
                }
                else
                {
                    itemInfo = _treasure[i-2];
                }
                itemC.Modeler.setInfo(itemInfo,i);
                itemC.Modeler.limitExchange = this;
                limitExchangeItems.Add(itemC);
            }
        }
        Viewer.ItemGrid.repositionNow = true;
        // Waiting to frame end lets the grid apply repositionNow before the scroll view resets
        // against it.
        yield return new WaitForEndOfFrame();

        Viewer.ExchangeScrollView.ResetPosition();
    }

    void setActivityTime(long _startTime, long _endTime)
    {
        // Dates are read as seconds after 1970 with no time-zone conversion, unlike the local-time
        // countdown; 86400 shows as 1970/1/2.
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_startTime);
        DateTime endTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_endTime);
        var timeStr = startTime.Date.Year + "/" + startTime.Date.Month + "/" + startTime.Date.Day
            + " — " + endTime.Date.Year + "/" + endTime.Date.Month + "/" + endTime.Date.Day;
        Viewer.ActivityPeriod.text = timeStr;
    }

    void remainCountTime()
    {
        if (remainsTime <= 0)
        {
            Viewer.EndLeftTime.text = _root.getLanguageByCode(10257);
            CancelInvoke("remainCountTime");
        }
        else
        {
            // Remaining seconds are laid out as a date after 1 January 1970, so Day minus 1 gives
            // whole days and the time fields give hours, minutes and seconds. For example, 90061
            // gives 1970-01-02 01:01:01, shown as 1 day 1 h 1 min 1 s. Thirty-one days land on 1
            // February and show as 1 month 0 days.
            DateTime temp = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(remainsTime);
            Viewer.EndLeftTime.text = (temp.Day - 1) + " " + _root.getLanguageByCode(10258)
                + "  " + temp.Hour + " h " + temp.Minute + " min " + temp.Second + " s ";
            if (temp.Month > 1)
            {
                Viewer.EndLeftTime.text = (temp.Month - 1) + " " + _root.getLanguageByCode(10253)
                    + " " + Viewer.EndLeftTime.text;
            }
            // Counting down after display keeps the label in step with the one-second repeat; zero
            // is caught on the next call.
            remainsTime--;
        }
    }

    public void herosoulPreview()
    {
        var grid = Viewer.HerosoulGrid.transform;
        Transform tempItem;
        C_CommonIcon rewardItem;
        // Index 0 of the reward list holds the hero soul rewards as comma-separated entries; an
        // empty string leaves the list unbuilt.
        string rewardStr = rewardStrs[0];
        if (rewardStr == string.Empty)
            return;
        var rewardTempList = rewardStr.Split(',');
        var rewardTemp = string.Empty;
        var itemNum = rewardTempList.Length / 4;
        // itemNum uses integer division, so the panel bottom moves down 117.4 units per full group
        // of four. For example, 9 entries give 2 groups and an offset of -132 - 234.8 = -366.8.
        Viewer.HerosoulRect.bottomAnchor.Set(0, -132 - 117.4f * itemNum);
        for (int i = 0; i < rewardTempList.Length; i++)
        {
            rewardTemp = rewardTempList[i];
            tempItem = Instantiate(Viewer.PreviewItemT) as Transform;
            tempItem.name = "herosoul" + i;
            tempItem.parent = grid;
            tempItem.localPosition = Vector3.zero;
            tempItem.localScale = Vector3.one;
            rewardItem = new C_CommonIcon();
            rewardItem.Build(tempItem.gameObject, this.transform);
            rewardItem.Modeler.setRewardInfo(rewardTemp);
        }
        Viewer.HerosoulGrid.Reposition();
    }

    public void treasurePreview()
    {
        var grid = Viewer.TreasureGrid.transform;
        Transform tempItem;
        C_CommonIcon rewardItem;
        // Same layout as herosoulPreview, reading index 1 of the reward list for treasures.
        string rewardStr = rewardStrs[1];
        if (rewardStr == string.Empty)
            return;
        var rewardTempList = rewardStr.Split(',');
        var rewardTemp = string.Empty;
        var itemNum = rewardTempList.Length / 4;
        Viewer.TreasureRect.bottomAnchor.Set(0, -132 - 117.4f * itemNum);
        for (int i = 0; i < rewardTempList.Length; i++)
        {
            rewardTemp = rewardTempList[i];
            tempItem = Instantiate(Viewer.PreviewItemT) as Transform;
            tempItem.name = "treasure" + i;
            tempItem.parent = grid;
            tempItem.localPosition = Vector3.zero;
            tempItem.localScale = Vector3.one;
            rewardItem = new C_CommonIcon();
            rewardItem.Build(tempItem.gameObject, this.transform);
            rewardItem.Modeler.setRewardInfo(rewardTemp);
        }
        Viewer.TreasureGrid.Reposition();
    }
}
