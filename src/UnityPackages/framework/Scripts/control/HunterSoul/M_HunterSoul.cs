/*
 * Drives a soul-hunting screen: it wires button clicks to handlers, sends count-bearing requests
 * over the PHP socket, and updates the five-box selector and the soul grid when the "24-3" and
 * "24-4" replies come back through the event center. The current box id in hunterSoulId is read
 * from the user info, replaced by each reply, written back to the user info and shown by
 * setBottom, which also sets the copper cost the hunt button checks. Each new soul id from a reply
 * is queued in addSoulId and added to the grid by its own addSoulItem coroutine after a two-second
 * effect. A second tab lists every war soul, worn ones grouped by lineup position first, then
 * unworn ones by stars. init must run before any handler, because it creates the lists they use,
 * and Destroy removes the two event subscriptions.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_HunterSoul : ModelBase
{
    public V_HunterSoul Viewer;
    public C_HunterSoul Controler;
    /// <summary>
    /// Box id as a string, shown as "1" to "5"; setBottom turns "0" into "1" and parses it as a
    /// number, so it must stay numeric.
    /// </summary>
    private string hunterSoulId;
    /// <summary>
    /// Soul ids from replies, appended in arrival order; addSoulItem reads its entry by index after
    /// a delay, and nothing in this class removes entries, so earlier indexes stay valid.
    /// </summary>
    private List<int> addSoulId;
    //背包和猎魂界面新添加的魂
    private int itemNumAdd;
    /// <summary>
    /// Collects the reward text of one reply; both reply handlers empty it right after showing the
    /// tip.
    /// </summary>
    private string getSoulDes = "";

    /// <summary>
    /// Count of goods with item id 60011, read when the dragon panel opens and checked by both call
    /// buttons.
    /// </summary>
    private int ShenLLNum;
    /// <summary>
    /// Gold copied from the user info by setTopInfo, checked against 50 and 500 by the call
    /// buttons.
    /// </summary>
    private int golds;
    /// <summary>
    /// Count sent by HunterSoulClickRequest; each hunt handler sets it to 1, 10 or 50 before
    /// sending.
    /// </summary>
    private int num = 1;

    /// <summary>
    /// Rows of the hunt-tab grid, in the order they were created.
    /// </summary>
    private List<Transform> soulItemT;
    /// <summary>
    /// Controllers of the fight-tab list, reused by index on each rebuild instead of being created
    /// again.
    /// </summary>
    private List<C_SoulItem> soulItemC;
    //消耗铜钱
    private int costCopper;
    //第一次进入猎魂界面
    private int firstCome;
    //当前背包里的魂数量
    private int haveNum;
    //是否是召唤神龙精灵界面点击抽魂
    private int CallDragonClick;
    //多少次召唤神龙精灵界面抽魂
    private int callDragonNum = 1;

    /// <summary>
    /// The lists are created before GetHunterSoulId runs, because setFightSoulListInfo reads
    /// soulItemT. Each button handler is named by a string, so the string and the method name must
    /// stay the same.
    /// </summary>
    public void init()
    {
        //猎魂界面按钮初始化
        Viewer.HunterSoulBtn.onClick.Add(new EventDelegate(this, "on_HunterSoulBtn_click", new EventData(this, null)));
        Viewer.QuickHuntSoul.onClick.Add(new EventDelegate(this, "on_QuickHuntSoul_click", new EventData(this, null)));
        Viewer.CallDragonBall.onClick.Add(new EventDelegate(this, "on_CallDragonBall_click", new EventData(this, null)));

        Viewer.CallOneTime.onClick.Add(new EventDelegate(this, "on_CallOneTime_click", new EventData(this, null)));
        Viewer.CallTenTimes.onClick.Add(new EventDelegate(this, "on_CallTenTimes_click", new EventData(this, null)));
        Viewer.QuickHuntTenTimes.onClick.Add(new EventDelegate(this, "on_QuickHuntTenTimes_click", new EventData(this, null)));
        Viewer.QuickHuntFiftyTimes.onClick.Add(new EventDelegate(this, "on_QuickHuntFiftyTimes_click", new EventData(this, null)));
        Viewer.CloseQuickHuntSoul.onClick.Add(new EventDelegate(this, "on_CloseQuickHuntSoul_click", new EventData(this, null)));
        Viewer.CloseCallDragonBall.onClick.Add(new EventDelegate(this, "on_CloseCallDragonBall_click", new EventData(this, null)));

        Viewer.EquipFightSoul.onClick.Add(new EventDelegate(this, "on_EquipFightSoul_click", new EventData(this, null)));
        Viewer.FightSoulIntroduction.onClick.Add(new EventDelegate(this, "on_FightSoulIntroduction_click", new EventData(this, null)));
        Viewer.ChooseHuntSoul.onClick.Add(new EventDelegate(this, "on_ChooseHuntSoul_click", new EventData(this, null)));
        Viewer.ChooseFightSoul.onClick.Add(new EventDelegate(this, "on_ChooseFightSoul_click", new EventData(this, null)));

        // The two reply handlers below carry the same names as these subscriptions.
        EventCenter.instance().asyn_add(this, "Php_24_3");
        EventCenter.instance().asyn_add(this, "Php_24_4");

        soulItemT = new List<Transform>();
        soulItemC = new List<C_SoulItem>();
        addSoulId = new List<int>();

        GetHunterSoulId();
    }
    /// <summary>
    /// Removes the two event subscriptions made in init.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_24_3");
        EventCenter.instance().remove(this, "Php_24_4");
    }

    /// <summary>
    /// Sends the hunt request with the current box id and num; Php_24_3 handles the reply. Callers
    /// set num before calling.
    /// </summary>
    public void HunterSoulClickRequest()
    {
        SimpleJSON.JSONNode sendNode = new SimpleJSON.JSONClass();
        sendNode["code"] = "24-3";
        sendNode["data"] = new SimpleJSON.JSONClass();
        sendNode["data"]["huntsoul_id"] = hunterSoulId;
        sendNode["data"]["count"].AsInt = num;
        _root.NetProxyInc.send_to_socket_php(sendNode, true);
    }

    /// <summary>
    /// The count field is sent only for a ten-call; a single call sends none. Php_24_4 branches on
    /// the same field, so callDragonNum must stay 10 until that reply arrives, where it is set back
    /// to 1.
    /// </summary>
    public void CallDragonRequest()
    {
        SimpleJSON.JSONNode sendNode = new SimpleJSON.JSONClass();
        sendNode["code"] = "24-4";
        sendNode["data"] = new SimpleJSON.JSONClass();
        if (callDragonNum == 10)
        {
            sendNode["data"]["count"].AsInt = callDragonNum;
        }
        _root.NetProxyInc.send_to_socket_php(sendNode, true);
    }

    /// <summary>
    /// Reads the box id from the user info, then refreshes the top bar, the box selector and the
    /// hunt grid. Called from init and when the hunt tab is chosen.
    /// </summary>
    public void GetHunterSoulId()
    {
        SimpleJSON.JSONNode _userInfo = _root.UserInfo;
        hunterSoulId = (string)_userInfo["huntsoul_id"];
        setTopInfo();
        setBottom();
        setFightSoulListInfo();
    }

    public void setBottom()
    {
        // Id "0" is handled as box 1, and the field itself is overwritten, so later requests send
        // "1".
        if (hunterSoulId == "0")
        {
            hunterSoulId = "1";
        }
        // Each case sets the name text, both colors and the base copper cost, which setBottomInfo
        // multiplies by 10 (for example "4000" becomes 40000). Only cases "2" and "3" change the
        // sprite; the other cases leave it as it was.
        switch(hunterSoulId)
        {
            case "1":
                setBottomInfo(_root.getLanguageByCode(10147), Color.white, new Color(0, 0, 1), "4000");
                break;
            case "2":
                setBottomInfo(_root.getLanguageByCode(10148), Color.green, new Color(1, 1, 1), "8000");
                Viewer.HunterType.spriteName = "qinglong";
                break;
            case "3":
                setBottomInfo(_root.getLanguageByCode(10149), Color.cyan, new Color(1, 1, 1), "12000");
                Viewer.HunterType.spriteName = "tianlang";
                break;
            case "4":
                setBottomInfo(_root.getLanguageByCode(10150), new Color((float)1, (float)0, (float)0.89,(float)1), new Color((float)1, (float)0, (float)0.89, (float)1), "20000");
                break;
            case "5":
                setBottomInfo(_root.getLanguageByCode(10151), Color.red, new Color(1, 0, 0), "30000");
                break;
        }
        // Converts the id to a zero-based box index, so "1" gives 0 and "5" gives 4; int.Parse
        // throws if the id is not a number.
        StartCoroutine(setBoxShow(int.Parse(hunterSoulId) - 1));
    }


    /// <summary>
    /// Copies strength, copper and gold into the labels, and keeps gold as an int in golds for the
    /// call checks. Both reply handlers call this after refreshing the purse.
    /// </summary>
    public void setTopInfo()
    {
        SimpleJSON.JSONNode userinfo = _root.UserInfo;
        //体力
        Viewer.FightPoint.text = (string)userinfo["strength"];
        //银币
        Viewer.Silver.text = (string)userinfo["copper"];
        //金币
        Viewer.Coin.text = (string)userinfo["gold"];
        golds = userinfo["gold"].AsInt;
    }

    /// <summary>
    /// The copper argument is a base cost as a decimal string; it is both shown and stored
    /// multiplied by 10, and on_HunterSoulBtn_click compares the stored value with the user's
    /// copper.
    /// </summary>
    public void setBottomInfo(string typeName,Color typeNameColor,Color typeColor,string copper)
    {
        Viewer.HunterTypeName.text = typeName;
        Viewer.HunterTypeName.color = typeNameColor;

        Viewer.HunterType.color = typeColor;

        Viewer.HunterCostCopper.text = (int.Parse(copper) * 10).ToString();
        costCopper = int.Parse(copper) * 10;
    }

    /// <summary>
    /// Lays out the five boxes: the chosen one at the origin at full scale, the others at half
    /// scale spaced outward. With _index 2, box 1 sits at x -192, box 0 at -307.5, box 3 at 192 and
    /// box 4 at 307.5. The hunt button's collider stays off until the layout is finished, so it
    /// cannot be clicked during the move.
    /// </summary>
    IEnumerator setBoxShow(int _index)
    {
        Viewer.HunterSoulBtn.transform.GetComponent<BoxCollider>().enabled = false;
        // firstCome is zero on the first layout and again after on_ChooseHuntSoul_click resets it;
        // in that case boxes snap into place without tweens.
        if (firstCome == 0)//第一次进来 无动画 直接设置坐标
        {
            for (int i = 0; i < 5; i++)
            {
                if (i == _index)
                {
                    Viewer.Boxs[i].localPosition = Vector3.zero;
                    Viewer.Boxs[i].localScale = Vector3.one;
                }
                else if (i < _index)
                {
                    // The nearest neighbor sits 192 from the center and each further box another
                    // 115.5 out, so the side distance for a box is 192 + 115.5 × (steps apart −
                    // 1).
                    Viewer.Boxs[i].localPosition = new Vector3(-192-115.5f*(_index-i-1), 0, 0);
                    Viewer.Boxs[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
                else if (i > _index)
                {
                    Viewer.Boxs[i].localPosition = new Vector3(192 + 115.5f * (i-_index-1), 0, 0);
                    Viewer.Boxs[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
            }
            Viewer.HunterSoulBtn.transform.GetComponent<BoxCollider>().enabled = true;
            firstCome++;
        }
        else//不是第一次进来 有动画 动态设置坐标
        {
            //选择的这个猎魂箱子动态设置原位置和缩放比例
            ((TweenPosition)Viewer.Boxs[_index].GetComponent("TweenPosition")).from = Viewer.Boxs[_index].localPosition;
            ((TweenPosition)Viewer.Boxs[_index].GetComponent("TweenPosition")).to = Vector3.zero;
            ((TweenScale)Viewer.Boxs[_index].GetComponent("TweenScale")).from = Viewer.Boxs[_index].localScale;
            ((TweenScale)Viewer.Boxs[_index].GetComponent("TweenScale")).to = Vector3.one;
            ((TweenScale)Viewer.Boxs[_index].GetComponent("TweenScale")).enabled = true;
            ((TweenPosition)Viewer.Boxs[_index].GetComponent("TweenPosition")).enabled = true;
            //选中的猎魂箱子左边的箱子移动到对应的坐标
            for (int i = _index - 1;i>=0;i--)
            {
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).from = Viewer.Boxs[i].localPosition;
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).to = new Vector3(-192 - 115.5f * (_index - i - 1), 0, 0);
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).from = Viewer.Boxs[i].localScale;
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).to = new Vector3(0.5f, 0.5f, 0.5f);
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).enabled = true;
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).enabled = true;
            }
            //选中的猎魂箱子右边的箱子移动到对应的坐标
            for (int i = _index + 1; i < 5; i++)
            {
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).from = Viewer.Boxs[i].localPosition;
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).to = new Vector3(192 + 115.5f * (i - _index - 1), 0, 0);
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).from = Viewer.Boxs[i].localScale;
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).to = new Vector3(0.5f, 0.5f, 0.5f);
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).enabled = true;
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).enabled = true;
            }
            //等待动画播放完毕
            yield return new WaitForSeconds(0.6f);
            //所有猎魂箱子的动画停止 重置过程 设置猎魂箱子的坐标
            for (int i = 0; i < 5; i++)
            {
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).enabled = false;
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).enabled = false;
                ((TweenPosition)Viewer.Boxs[i].GetComponent("TweenPosition")).ResetToBeginning();
                ((TweenScale)Viewer.Boxs[i].GetComponent("TweenScale")).ResetToBeginning();

                // After the tweens are stopped and reset, the same formulas write the final layout
                // directly, so the end state does not depend on where the tweens stopped.
                if (i == _index)
                {
                    Viewer.Boxs[i].localPosition = Vector3.zero;
                    Viewer.Boxs[i].localScale = Vector3.one;
                }
                else if (i < _index)
                {
                    Viewer.Boxs[i].localPosition = new Vector3(-192 - 115.5f * (_index - i - 1), 0, 0);
                    Viewer.Boxs[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
                else if (i > _index)
                {
                    Viewer.Boxs[i].localPosition = new Vector3(192 + 115.5f * (i - _index - 1), 0, 0);
                    Viewer.Boxs[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
            }
            //是召唤神龙界面点击抽魂按钮 那么动画播放完成之后让抽魂按钮可以点击
            if (CallDragonClick == 1)
            {
                // After a dragon call the button comes back right after the 0.6 s move.
                Viewer.HunterSoulBtn.transform.GetComponent<BoxCollider>().enabled = true;
                CallDragonClick = 0;
            }
            else//不是召唤神龙界面点击抽魂按钮 右侧滚动条的位置要动态设置 等待动画播放完成之后让抽魂按钮可以点击
            {
                // After a hunt the button stays off for 0.6 + 1.4 = 2 seconds in total, the same
                // wait addSoulItem uses before adding a soul.
                yield return new WaitForSeconds(1.4f);
                Viewer.HunterSoulBtn.transform.GetComponent<BoxCollider>().enabled = true;
            }
            
        }
    }

    /// <summary>
    /// haveNum is set to the count of all war souls before the filter, so the capacity checks count
    /// every soul. Souls with a description are dropped and rows are built for the rest.
    /// </summary>
    public void setFightSoulListInfo()
    {
        List<Goods> warSouls = _root.BagDataInc.getWarSoul();
        int soulsNum = warSouls.Count;
        haveNum = soulsNum;
        Goods warSoul;
        for(int j=0;j<soulsNum;j++)//去除猎魂界面新增加的魂
        {
            warSoul = warSouls[j];
            // A soul with a non-empty description is taken out of the list before any rows are
            // built.
            if (warSoul.getDes() != null && warSoul.getDes() != string.Empty)
            {
                warSouls.Remove(warSoul);
                // Stepping j and soulsNum back after Remove keeps the next soul from being skipped
                // and keeps the bound equal to the shortened list.
                j--;
                soulsNum--;
            }
        }
        int soulItemCount = soulItemT.Count;
        Transform soulItem;
        Transform soulGrid = Viewer.FightSoulGrid.transform;
        int i;
        for (i = 0; i < soulsNum; i++)
        {
            // When the grid already has rows from an earlier call, this returns on the first pass
            // and leaves the grid, the scroll and itemNumAdd as they were.
            if (i < soulItemCount) return;
            Goods soulItemGoods = warSouls[i];
            soulItem = Instantiate(Viewer.FightSoulItem) as Transform;
            soulItem.name = "item" + i;
            soulItem.parent = soulGrid;
            soulItem.localPosition = Vector3.zero;
            soulItem.localScale = Vector3.one;
            soulItemT.Add(soulItem);
            C_Soul soul = new C_Soul();
            soul.Build(soulItem.gameObject, this.transform);
            soul.Modeler.setInfo(soulItemGoods, 0, soul, 0);
        }

        // Flags the grid to reposition, then resets the scroll two frames later.
        Viewer.FightSoulGrid.repositionNow = true;
        StartCoroutine(scrollResetPosition());

        // Later rows from addSoulItem are numbered and placed after the rows built here.
        itemNumAdd = i;
        if (itemNumAdd > 10)
        {
            // With more than 10 rows, the scroll is placed so the last row is in view: y = −(last
            // row y) + 31. For example, a last row at y −360 gives 391.
            Viewer.SoulListScrollView.transform.localPosition = new Vector3(0, -soulItemT[itemNumAdd - 1].localPosition.y+31, 0);
        }
    }

    /// <summary>
    /// Resets the hunt list's scroll two frames after it starts, once the grid has been flagged to
    /// reposition.
    /// </summary>
    IEnumerator scrollResetPosition()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Viewer.SoulListScrollView.ResetPosition();
    }

    /// <summary>
    /// Same two-frame delay for the fight-tab scroll view.
    /// </summary>
    IEnumerator scrollResetPositionOther()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Viewer.BagScroll.ResetPosition();
    }

    /// <summary>
    /// _i indexes addSoulId. The effect position and the scroll step are worked out from the
    /// current row count before the wait; the row itself is added after the wait.
    /// </summary>
    IEnumerator addSoulItem(int _i)
    {
        int i = _i;

        Vector3 lastSoulV;
        if (itemNumAdd == 0)
        {
            // With no rows yet, the effect is placed from a fixed position instead of the last
            // row.
            lastSoulV = new Vector3(119, -77, 0);
        }
        else
        {
            lastSoulV = soulItemT[itemNumAdd - 1].localPosition;
        }
        //如果魂的数量达到10的话 就要自动移动滚动条 移动距离公式: -滚动条上之前移动距离 -最后一个魂的position值+31
        if (itemNumAdd >= 10)
        {
            Vector3 nowPosition = Viewer.SoulListScrollView.transform.localPosition;
            float movex = -nowPosition.x;
            // The step is taken relative to the current position, so after MoveRelative the scroll
            // ends at x 0 and y = −(last row y) + 31, the same target as in setFightSoulListInfo.
            float movey = -soulItemT[itemNumAdd - 1].localPosition.y + 31 - nowPosition.y;
            float movez = 0;
            Viewer.SoulListScrollView.MoveRelative(new Vector3(movex, movey, movez));
            // When the count is a multiple of 5 the new soul starts a new row, so the scroll moves
            // another 120 up.
            if (itemNumAdd % 5 == 0)
            {
                Viewer.SoulListScrollView.MoveRelative(new Vector3(0, 120, 0));
            }
        }
        // Places the effect one column (120) right of the last row, shifted by −239 and +163 into
        // the effect's parent space.
        Viewer.Effect.localPosition = new Vector3(lastSoulV.x + 120 - 239, lastSoulV.y + 177 - 14, 0);
        if (itemNumAdd % 5 == 0)
        {
            // A new row starts here, so the effect goes four columns left and one row down
            // instead. For example, a last row at (599, −77) gives (599 − 480 − 239, −77 − 120 +
            // 163) = (−120, −34).
            Viewer.Effect.localPosition = new Vector3(lastSoulV.x - 120 * 4 - 239, lastSoulV.y - 120 + 177 - 14, 0);
        }
        Viewer.Effect.active = true;
        yield return new WaitForSeconds(2);
        Viewer.Effect.active = false;
        Transform itemParent = Viewer.FightSoulGrid.transform;
        // The bag already holds this soul, because the reply handler parses the reward list before
        // it starts this coroutine.
        Goods soulItem = _root.BagDataInc.getGoodsById(addSoulId[i]);
        Transform tempMc = Instantiate(Viewer.FightSoulItem) as Transform;
        tempMc.name = "item" + itemNumAdd;
        tempMc.parent = itemParent;
        tempMc.localPosition = Vector3.zero;
        tempMc.localScale = Vector3.one;
        soulItemT.Add(tempMc);
        C_Soul soul = new C_Soul();
        soul.Build(tempMc.gameObject, this.transform);
        soul.Modeler.setInfo(soulItem, 0, soul, 0);
        Viewer.FightSoulGrid.Reposition();
        Viewer.SoulListScrollView.UpdatePosition();
        // The counts go up only after the row exists, so capacity checks made during the
        // two-second effect still see the old count.
        itemNumAdd++;
        haveNum++;
    }
    
    /// <summary>
    /// Handles the hunt reply: it stores the next box id, refreshes the purse and both info bars,
    /// adds the rewards to the bag, starts one addSoulItem per reward and shows their names in one
    /// tip.
    /// </summary>
    public void Php_24_3(EventData e)
    {
        SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];

        hunterSoulId = (string)content["next_huntsoul_id"];
        setBottom();
        _root.RefreshPurse(content["purse"]);

        // Writing the id back means a later GetHunterSoulId shows the box the server moved to.
        _root.UserInfo["huntsoul_id"] = hunterSoulId;
        setTopInfo();
        SimpleJSON.JSONArray soulItems = content["rewards"]["itemlist"] as SimpleJSON.JSONArray;
        // Parsed before the loop, so getGoodsById can find each reward.
        _root.BagDataInc.analyseArrayDatas(soulItems, false);
        string strResult = string.Empty;

        int color = 0;
        for (int i = 0;i<soulItems.Count;i++)
        {
            // The slot is reserved before the coroutine starts, so each coroutine reads its own
            // id.
            int soulIndex = addSoulId.Count;
            addSoulId.Add(0);
            addSoulId[soulIndex] = content["rewards"]["itemlist"][i]["id"].AsInt;
            StartCoroutine(addSoulItem(soulIndex));

            strResult = _root.BagDataInc.getGoodsById(addSoulId[soulIndex]).getName();
            color = _root.BagDataInc.getGoodsById(addSoulId[soulIndex]).getColor();
            // Wraps the name in the color prefix for its color value and closes it with the NGUI
            // end-color tag "[-]".
            strResult = ColorBgUtil.getNameColorBgIndex(color) + strResult + "[-]";
            if(i == (soulItems.Count-1))
            {
                getSoulDes += strResult;
            }
            else
            {
                // For a 50-reward reply, every third name ends with a newline and the others are
                // followed by "\r" and four spaces; other counts get one name per line. The last
                // name gets no separator.
                if (soulItems.Count == 50)
                {
                    if ((i + 1) % 3 == 0)
                    {
                        getSoulDes += strResult + "\n";
                    }
                    else
                    {
                        getSoulDes += strResult + "\r    ";
                    }
                }
                else
                {
                    getSoulDes += strResult + "\n";
                }
            }
        }
        if (soulItems.Count == 50)
        {
            // A 50-reward list gets trailing spaces before it is shown.
            getSoulDes += "                    ";
        }
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10152)+"\n" + getSoulDes);
        getSoulDes = string.Empty;
    }

    /// <summary>
    /// Handles the dragon-call reply; callDragonNum tells a ten-call from a single call, since only
    /// the ten-call request carried a count.
    /// </summary>
    public void Php_24_4(EventData e)
    {
        SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
        if(callDragonNum == 10)
        {
            hunterSoulId = (string)content["next_huntsoul_id"];
            setBottom();
            _root.RefreshPurse(content["purse"]);

            _root.UserInfo["huntsoul_id"] = hunterSoulId;
            setTopInfo();
            SimpleJSON.JSONArray soulItems = content["rewards"]["itemlist"] as SimpleJSON.JSONArray;
            _root.BagDataInc.analyseArrayDatas(soulItems, false);

            string strResult = string.Empty;
            int stars = 0;
            for (int i = 0; i < soulItems.Count;i++ )
            {
                int soulIndex = addSoulId.Count;
                addSoulId.Add(0);
                addSoulId[soulIndex] = content["rewards"]["itemlist"][i]["id"].AsInt;
                StartCoroutine(addSoulItem(soulIndex));
                strResult = _root.BagDataInc.getGoodsById(addSoulId[soulIndex]).getName();
                stars = _root.BagDataInc.getGoodsById(addSoulId[soulIndex]).getStars();
                // Colors each name by stars: 1–2 white, 3 green, 4 cyan, 5 magenta; any other star
                // count is left plain.
                if (stars == 1 || stars == 2)
                {
                    strResult = "[ffffff]" + strResult + "[ffffff]";
                }
                else if (stars == 3)
                {
                    strResult = "[00ff00]" + strResult + "[00ff00]";
                }
                else if (stars == 4)
                {
                    strResult = "[00ffff]" + strResult + "[00ffff]";
                }
                else if (stars == 5)
                {
                    strResult = "[ff00ff]" + strResult + "[ff00ff]";
                }
                if (i == (soulItems.Count - 1))
                {
                    getSoulDes += strResult;
                }
                else
                {
                    getSoulDes += strResult + "\n";
                }
            }
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10152)+"\n" + getSoulDes);
            getSoulDes = string.Empty;
            // Set back to 1 so the next single call sends no count.
            callDragonNum = 1;
        }
        else
        {
            _root.RefreshPurse(content["purse"]);
            setTopInfo();

            // A reply with no items is detected by its list reading as the text "null", and the
            // parse is skipped.
            string itemList = (string)content["itemlist"];
            if(itemList != "null")
            {
                _root.BagDataInc.analyseArrayDatas(content["itemlist"] as SimpleJSON.JSONArray, false);
            }
            
            if(content!=null)
            {
                // Stores the next box id minus one, for example "4" becomes "3", and writes it
                // back to the user info. A single call adds no rows to the hunt grid.
                hunterSoulId = (int.Parse((string)content["next_huntsoul_id"]) - 1).ToString();
                _root.UserInfo["huntsoul_id"] = hunterSoulId;
                // Makes setBoxShow turn the hunt button back on after the 0.6 s move.
                CallDragonClick = 1;
                setBottom();
            }
        }
    }

    #region 猎魂界面按钮点击
    /// <summary>
    /// A single hunt is refused at 150 souls or more, and also when the stored copper cost (the
    /// base cost × 10) is more than the user's copper.
    /// </summary>
    public void on_HunterSoulBtn_click(EventData e)
    {
        num = 1;
        if (haveNum < 150)
        {
            if(costCopper > _root.UserInfo["copper"].AsDouble)
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10153));
            }
            else
            {
                HunterSoulClickRequest();
            }
        }
        else
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10154));
        }
        
    }

    public void on_QuickHuntSoul_click(EventData e)
    {
        Viewer.QuickHunt.active = true;
    }

    /// <summary>
    /// Reads the goods with item id 60011; with several stacks, ShenLLNum ends up with the last
    /// stack's count, or 0 when there are none.
    /// </summary>
    public void on_CallDragonBall_click(EventData e)
    {
        List<Goods> shenLL = _root.BagDataInc.getGoodsByItemId(60011);
        if (shenLL.Count == 0)
        {
            ShenLLNum = 0;
        }
        else
        {
            for (int i = 0; i < shenLL.Count; i++)
            {
                Goods good = shenLL[i];
                ShenLLNum = good.getCount();
            }
        }
        Viewer.ShenlonglingNum.text = ShenLLNum.ToString();
        Viewer.CallDragon.active = true;
    }

    public void on_CallOneTime_click(EventData e)
    {
        // A single call is allowed only while the box id is 3 or lower; otherwise it shows a tip
        // and closes the panel.
        if(int.Parse(hunterSoulId) <=3)
        {
            // The recharge guide opens only when the user has neither one token nor 50 gold.
            if (ShenLLNum < 1 && golds < 50)
            {
                _root.showGuideRecharge();
            }
            else{
                Viewer.CallDragon.active = false;
                CallDragonRequest();
            }
        }
        else
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10156));
            Viewer.CallDragon.active = false;
        }
        
    }

    public void on_CallTenTimes_click(EventData e)
    {
        // Needs 10 tokens or 500 gold. More than 140 souls is refused, since 140 + 10 = 150, the
        // hunt cap.
        if (ShenLLNum < 10 && golds < 500)
        {
            _root.showGuideRecharge();
        }
        else
        {
            if(haveNum > 140)
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10157));
                Viewer.CallDragon.active = false;
                return;
            }   
            callDragonNum = 10;
            Viewer.CallDragon.active = false;
            CallDragonRequest();
        }
    }

    public void on_QuickHuntTenTimes_click(EventData e)
    {
        // Same 140 limit as the ten-call, so ten new souls fit under 150.
        if(haveNum>140)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10158));
            Viewer.QuickHunt.active = false;
            return;
        }
        Viewer.QuickHunt.active = false;
        num = 10;
        HunterSoulClickRequest();
    }

    public void on_QuickHuntFiftyTimes_click(EventData e)
    {
        // Blocked only when both VIP is under 5 and level is under 70; either one is enough.
        if (_root.UserInfo["vip"].AsInt < 5 && _root.UserInfo["level"].AsInt < 70)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10159));
            Viewer.QuickHunt.active = false;
            return;
        }
        // More than 100 souls is refused, since 100 + 50 = 150.
        if(haveNum>100)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10160));
            Viewer.QuickHunt.active = false;
            return;
        }
        Viewer.QuickHunt.active = false;
        num = 50;
        HunterSoulClickRequest();
    }
    public void on_CloseQuickHuntSoul_click(EventData e)
    {
        Viewer.QuickHunt.active = false;
    }
    public void on_CloseCallDragonBall_click(EventData e)
    {
        Viewer.CallDragon.active = false;
    }

    /// <summary>
    /// Opens the squad controller, then finds its object by name and switches it to the souls view.
    /// </summary>
    public void on_EquipFightSoul_click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
        GameObject.Find("C_Squad").GetComponent<M_Squad>().changeToSoulsView(-1);
    }
    //战魂说明
    public void on_FightSoulIntroduction_click(EventData e)
    {
        C_FightSoulIntroduce controler = new C_FightSoulIntroduce();
        _root.MVCManagerInc.add_control("C_FightSoulIntroduce",controler);
    }

    /// <summary>
    /// Shows the hunt tab; setting firstCome to 0 makes the boxes snap into place without animation
    /// on this refresh.
    /// </summary>
    public void on_ChooseHuntSoul_click(EventData e)
    {
        Viewer.SelectSoul[0].active = true;
        Viewer.SelectSoul[1].active = true;
        Viewer.SelectSoul[2].active = false;
        Viewer.SelectSoul[3].active = false;
        Viewer.Fight.active = false;
        Viewer.Hunt.active = true;
        firstCome = 0;
        GetHunterSoulId();
    }

    /// <summary>
    /// Shows the fight tab and rebuilds its list.
    /// </summary>
    public void on_ChooseFightSoul_click(EventData e)
    {
        Viewer.SelectSoul[0].active = false;
        Viewer.SelectSoul[1].active = false;
        Viewer.SelectSoul[2].active = true;
        Viewer.SelectSoul[3].active = true;
        Viewer.Hunt.active = false;
        Viewer.Fight.active = true;
        fightSoulListInit();
    }

    /// <summary>
    /// Builds the fight-tab order: worn souls grouped by hero lineup position, then unworn souls
    /// from the highest star count down, each star group sorted by strength level from high to low.
    /// Then it fills the grid, reusing rows by index.
    /// </summary>
    public void fightSoulListInit()
    {
        List<Goods> warSouls = _root.BagDataInc.getWarSoul();
        List<Hero> heros = _root.heroService.getAllLineUpHeros();
        List<Goods> soulItems = new List<Goods>();
        List<Goods> unWearSoulItems = new List<Goods>();
        int maxStars = 0;

        // i walks lineup positions 0 to heros.Count − 1 and j finds the hero at each one, so a
        // hero whose position is outside that range adds no souls.
        for (int i = 0; i < heros.Count; i++)
        {
            for (int j = 0; j < heros.Count; j++)
            {
                if (heros[j].getPosition() == i)
                {
                    string herosId = heros[j].getId();
                    for (int k = 0; k < warSouls.Count; k++)
                    {
                        // The soul's hero id is compared as text with the hero's id.
                        if (warSouls[k].getHeroId().ToString().Equals(herosId))
                        {
                            soulItems.Add(warSouls[k]);
                        }
                    }
                }
            }
        }

        {
            for (int i = 0; i < warSouls.Count; i++)
            {
                if (warSouls[i].getHeroId() == 0)
                {
                    unWearSoulItems.Add(warSouls[i]);
                }
            }
        }

        // Highest star count among unworn souls; it limits the star loop below, which counts down
        // to 1.
        for (int i = 0; i < warSouls.Count; i++)
        {
            if (warSouls[i].getHeroId() == 0)
            {
                maxStars = (maxStars > warSouls[i].getStars()) ? maxStars : warSouls[i].getStars();
            }
        }

        for (int l = maxStars; l > 0; l--)
        {
            List<Goods> soulSortItems = new List<Goods>();
            {
                for (int j = 0; j < unWearSoulItems.Count; j++)
                {
                    if (unWearSoulItems[j].getStars() == l)
                    {
                        soulSortItems.Add(unWearSoulItems[j]);
                    }
                }
            }
            // Each full bubble pass moves the largest remaining strength level to index k−1, which
            // is then added. For example, levels 3, 1, 2 become 1, 2, 3, so 3 is added, then 2,
            // then 1.
            for (int k = soulSortItems.Count; k > 0; k--)
            {
                for (int m = 0; m + 1 < soulSortItems.Count; m++)
                {
                    if (soulSortItems[m].getStrengthlevel() > soulSortItems[m + 1].getStrengthlevel())
                    {
                        Goods tempGoods = soulSortItems[m];
                        soulSortItems[m] = soulSortItems[m + 1];
                        soulSortItems[m + 1] = tempGoods;
                    }
                }
                soulItems.Add(soulSortItems[k - 1]);
            }
        }

        // Rows are found by the name "item" + index, so reused rows must keep the names given when
        // they were created.
        int soulItemCount = soulItemC.Count;
        C_SoulItem soulItemControl;
        Goods warSoul;
        Transform soulItem;
        Transform soulGrid = Viewer.FightSoulListGrid.transform;
        int itemIndex;
        for (itemIndex = 0; itemIndex < soulItems.Count; itemIndex++)
        {
            if (itemIndex < soulItemCount)
            {
                warSoul = soulItems[itemIndex];
                soulItemControl = soulItemC[itemIndex];
                soulGrid.Find("item" + itemIndex).gameObject.active = true;
                soulItemControl.Modeler.setInfo(warSoul);//已有的item重新设置数据
            }
            else
            {
                warSoul = soulItems[itemIndex];
                soulItem = Instantiate(Viewer.FightSoulList) as Transform;
                soulItem.name = "item" + itemIndex;
                soulItem.parent = soulGrid;
                soulItem.localPosition = Vector3.zero;
                soulItem.localScale = Vector3.one;

                soulItemControl = new C_SoulItem();
                soulItemC.Add(soulItemControl);
                soulItemControl.Build(soulItem.gameObject, this.transform);
                soulItemControl.Modeler.setInfo(warSoul);
            }            
        }
        // Rows left over from a longer earlier list are hidden, not destroyed, so a later rebuild
        // can reuse them.
        for (int hideIndex = itemIndex; hideIndex < soulItemCount; hideIndex++)
        {
            soulGrid.Find("item" + hideIndex).gameObject.active = false;
        }
        Viewer.FightSoulListGrid.Reposition();
        // Shows the listed count against the 150 cap that the hunt and call buttons check.
        Viewer.BagContent.text = soulItems.Count.ToString()+"/150";
        StartCoroutine(scrollResetPositionOther());
    }

    /// <summary>
    /// Shows the same tab as on_ChooseFightSoul_click and rebuilds the full list.
    /// </summary>
    public void changeToHuntSoul()
    {
       Viewer.SelectSoul[0].active = false;
       Viewer.SelectSoul[1].active = false;
       Viewer.SelectSoul[2].active = true;
       Viewer.SelectSoul[3].active = true;
       Viewer.Hunt.active = false;
       Viewer.Fight.active = true;
       fightSoulListInit();
    }

    #endregion
}
