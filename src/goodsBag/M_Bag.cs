/*
 * Runs the bag screen with two tabs: props (bag type 10, btnType 0) and treasures (bag type 11,
 * btnType 1). init binds the tab, sell and expand buttons and subscribes to the server replies for
 * item use (Php_13_8) and bag expansion (Php_13_2). It then draws the tab named in
 * BagParam.bagType. BagInit fills a per-tab pool of item controllers, refreshes the tab sprites
 * and the capacity label, and can slide the items in with a coroutine. onGoodsUse routes a used
 * item to a popup, to a reward chooser or straight to a 13-8 request, and the reply rebuilds the
 * current tab. btnType is shared state that indexes equipType and BagParam.BagBtnType, so it must
 * stay 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M_Bag : ModelBase {

    public V_Bag Viewer;

    public C_Bag Controler;

    /// <summary>
    /// Pool of item controllers for the props tab. It grows when more items are shown and never
    /// shrinks. Entries past the current count are hidden, not destroyed.
    /// </summary>
    private List<C_EquipBagItem> daojuList;

    /// <summary>
    /// Pool of item controllers for the treasures tab, handled the same way as daojuList.
    /// </summary>
    private List<C_EquipBagItem> baowuList;
    
    //默认显示道具
    private int btnType;

    //道具数目
    private int daojunum;

    //宝物数目
    private int baowunum;
    
    /// <summary>
    /// 标题
    /// </summary>
    private string[] btnLabel;

    /// <summary>
    /// Maps btnType to a bag type code: index 0 gives 10 and index 1 gives 11. on_Sell_Click and
    /// Php_13_8 use it to turn the current tab back into a code.
    /// </summary>
    private int[] equipType = { 10, 11 };

    public void init() {
        btnLabel = new string[] {
			_root.getLanguageByCode(10057),
			_root.getLanguageByCode(10058)
		};

        // Registers for the replies handled by Php_13_8 and Php_13_2 below. Destroy removes both
        // registrations.
        EventCenter.instance().asyn_add(this, "Php_13_8");
        EventCenter.instance().asyn_add(this, "Php_13_2");

        for (int i = 0; i < 2; i++)
        {
            // Each tab button passes its index as the EventData name. on_BtnMenuClick parses that
            // name to decide which tab to show.
            Viewer.BtnMenuM[i].onClick.Add(new EventDelegate(this, "on_BtnMenuClick", new EventData(this, i.ToString())));
        }

        Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, null)));

        Viewer.ExpandBtn.onClick.Add(new EventDelegate(this, "on_Expand_Click", new EventData(this, null)));

        // Both pools must exist before BagInit runs below, because BagInit reads their Count.
        daojuList = new List<C_EquipBagItem>();

        baowuList = new List<C_EquipBagItem>();

        // If BagParam.bagType is neither 10 nor 11, no grid is filled. The tab sprites and
        // capacity label still refresh, using whatever btnType already holds.
        BagInit(BagParam.bagType, true);
    }

    /// <summary>
    /// Always opens the treasures tab with the slide-in animation, whatever tab was last shown.
    /// </summary>
    public void Show(){
        btnType = 1;
        BagInit(11, true);
    }

    void on_BtnMenuClick(EventData e) {
        //屏蔽重复点击
        if (int.Parse(e.Name) == btnType)
        {
            return;
        }
        switch (e.Name)
        {
            case "0":
                btnType = 0;
                BagInit(10, true);
                break;
            case "1":
                btnType = 1;
                BagInit(11, true);
                break;
        }
    }

    private void on_Sell_Click(EventData e)
    {
        // Records the current tab's bag type code in BagParam.bagType before the sell view opens.
        // The view's model is then looked up as C_EquipSell and told to show its select buttons.
        BagParam.bagType = equipType[btnType];
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["SellGoods"]);
        var m_sellM = _root.MVCManagerInc.get_model("C_EquipSell") as M_EquipSell;
        m_sellM.showSelectBtn();
    }

    private void on_Expand_Click(EventData e)
    {
        // Clones the tip panel under the UI root and wires its confirm callback to
        // on_Confirm_Click. The message includes a price of (bagbuy for this tab + 1) * 25. For
        // example, a bagbuy of 0 shows 25 and a bagbuy of 3 shows 100.
        var PanelClone = Instantiate(Viewer.TipsPanel) as Transform;
        PanelClone.parent = SceneConfig.instance().NGUIRoot;
        PanelClone.localScale = new Vector3(1, 1, 1);
        PanelClone.localPosition = new Vector3(0, 0, 0);
        var PanelScript = PanelClone.GetComponent<TipPanel>();
        PanelScript.confirm = new TipPanel.ConfirmCallBack(on_Confirm_Click);
        PanelScript.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10060) + ((_root.UserInfo["bagbuy"][(string)BagParam.BagBtnType[btnType]].AsInt + 1) * 25).ToString() + _root.getLanguageByCode(10015));
    }

    private void on_Confirm_Click()
    {
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "13-2";
        node["data"] = new SimpleJSON.JSONClass();
        // Sends index "3" for the props tab and "4" for the treasures tab. Any other btnType would
        // send the request with no index field.
        if (btnType == 0)
        {
            node["data"]["index"] = 3.ToString();
        }
        else if (btnType == 1)
        {
            node["data"]["index"] = 4.ToString();
        }
        _root.NetProxyInc.send_to_socket_php(node, true);
    }


    /// <summary>
    /// 消息返回
    /// </summary>
    /// <param name="_v"></param>
    public void Php_13_2(EventData _v)
    {
        // The reply is only acted on when code is 0. In that case the purse, bagsize and bagbuy
        // are replaced, so the capacity label and the next expansion price use the new values. Any
        // other code does nothing.
        var code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;

        if (code == 0)
        {
            SimpleJSON.JSONNode _jdata = (_v.Data as SimpleJSON.JSONNode)["content"];

            _root.RefreshPurse(_jdata["purse"]);
            _root.UserInfo["bagsize"] = _jdata["userinfo"]["bagsize"];
            _root.UserInfo["bagbuy"] = _jdata["userinfo"]["bagbuy"];

            refreshBagCapacity(btnType);

            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10061));

        }
    }

    private void Php_13_8(EventData _v)
    {
        // Reply to a 13-8 use request. A nonzero code is ignored.
        var code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;

        if (code == 0)
        {
            SimpleJSON.JSONNode _jdata = (_v.Data as SimpleJSON.JSONNode)["content"];

            // Merges the returned item list into the bag data before the grid is rebuilt at the
            // end of this method.
            _root.BagDataInc.analyseArrayDatas(_jdata["itemlist"] as SimpleJSON.JSONArray, false);

            SimpleJSON.JSONNode _jRewards = _jdata["rewards"];

            RewardData m_rewardData = new RewardData();
            m_rewardData.init(_root, _jRewards);

            // If RewardData says a panel is needed, a reward window is cloned and registered as
            // C_RewardWindow. Otherwise only tips are shown.
            if (m_rewardData.showPanel())
            {
                var PanelClone = Instantiate(Viewer.UseGoodsReward) as Transform;
                PanelClone.parent = SceneConfig.instance().NGUIRoot;
                PanelClone.localPosition = Vector3.zero;
                PanelClone.localScale = Vector3.one;

                var Panel = new C_RewardWindow();
                _root.MVCManagerInc.add_control("C_RewardWindow", Panel);
                Panel.Build(PanelClone.gameObject, this.transform);
                Panel.Modeler.setInfo(m_rewardData);
            }
            else
            {
                SimpleJSON.JSONNode _Rjdata = _jRewards["resource"]["increment"];
                int m_endurance = _Rjdata["endurance"].AsInt;
                int m_physical = _Rjdata["physical"].AsInt;
                // Only a positive increment produces a tip, so both tips, one, or neither may
                // appear.
                if (0 < m_physical)
                {
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10062) + m_physical + _root.getLanguageByCode(10055));
                }
                if (0 < m_endurance)
                {
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10062) + m_endurance + _root.getLanguageByCode(10056));
                }
            }

            // Rebuilds the current tab without animation, so the grid is placed directly at x 0.
            BagInit(equipType[btnType]);

        }
    }

    public void onGoodsUse(Goods good) {
        // Routes the item by its type. Type 9 opens the general recruiting view if that system is
        // open. Type 4 only shows a tip. Type 8 checks its consumable. Type 15 opens the reward
        // chooser. Everything else goes to the count check.
        if (good.getType() == 9)
        {//武将招募
            if (SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral, true))
            {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["FamousGeneral"], false);
            }
            return;
        }

        if (good.getType() == 4)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10063));
            return;
        }

        //合成需要物品
        if (good.getType() == 8)
        {
            // A type 8 item with a consume id above 0 needs at least one bag entry of that item
            // id. If there is none, a tip names the missing item and nothing is sent. A consume id
            // of 0 or less, or a found entry, falls through to the count check.
            if (good.getConsume_id() > 0)
            {
                List<Goods> synGoods = _root.BagDataInc.getGoodsByItemId(good.getConsume_id());
                if (synGoods.Count == 0)
                {
                    Goods tempGoods = _root.BagDataInc.LoadSampleById(good.getConsume_id().ToString());
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10064) + tempGoods.getName());
                    return;
                }
            }
        }
        else if (good.getType() == 15)
        {
            // Passes every bag entry that shares this item id. M_ChooseInReward reads only the
            // first one.
            List<Goods> temp = _root.BagDataInc.getGoodsByItemId(good.getItemId());
            var clone = Instantiate(Viewer.ChooseInReward) as Transform;
            clone.parent = SceneConfig.instance().NGUIRoot;
            clone.localPosition = Vector3.zero;
            clone.localScale = Vector3.one;
            var script = new C_ChooseInReward();
            script.Build(clone.gameObject, this.transform);
            script.Modeler.setInfo(temp);
            _root.MVCManagerInc.add_control("C_ChooseInReward", script);
            return;

        }

        // A count of 5 opens the quantity popup. A count of 1 sends a single-use request at once,
        // identified by the entry's back id.
        if (1 < good.getCount())
        {
            var clone = Instantiate(Viewer.UseGoodPop) as Transform;
            clone.parent = SceneConfig.instance().NGUIRoot;
            clone.localPosition = Vector3.zero;
            clone.localScale = Vector3.one;
            var script = new C_UseGoodsPop();
            script.Build(clone.gameObject, this.transform);
            script.Modeler.setInfo(good);
            _root.MVCManagerInc.add_control("C_UseGoodsPop", script);
        }
        else
        {
            UseGoodsConfirm(good.getBackId(), 1);
        }
    }

    public void UseGoodsConfirm(string goodId, int num)
    {
        // Builds a 13-8 use request with the count sent as a string. The reply arrives in
        // Php_13_8.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "13-8";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["user_item_id"] = goodId;
        node["data"]["count"] = num.ToString();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void UseGoodsConfirm(string goodId, string index, int num)
    {
        // Same request as above, plus the chosen reward index. M_ChooseInReward uses this overload
        // when a reward option is picked.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "13-8";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["user_item_id"] = goodId;
        node["data"]["count"] = num.ToString();
        node["data"]["index"] = index;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    private void BagInit(int _type)
    {
        // Rebuild without the slide-in animation.
        BagInit(_type, false);
    }

    /// <summary>
    /// 背包初始化
    /// </summary>
    /// <param name="_bagType"></param>
    private void BagInit(int _bagType, bool _scroll)
    {
        // Reuses pooled controllers before making new ones. For example, with 12 pooled and 9
        // goods, the first 9 are updated with SetInfo(..., false, ...) and entries 9 to 11 are
        // hidden. With 15 goods, 12 are updated and 3 new clones get SetInfo(..., true, ...) and
        // are appended to the pool.
        List<Goods> goodslist;
        C_EquipBagItem _item;
        int _i = 0;
        int _j = 0;
        int lastCount;
        if(_bagType == 10)
        {
            // Sets btnType here as well, so a direct call with a type code keeps the tab state in
            // step.
            btnType = 0;
            Viewer.TreasureGrid.gameObject.SetActive(false);
            Viewer.DaojuGrid.gameObject.SetActive(true);

            goodslist = DaojuListSort(_root.BagDataInc.getProp());
            daojunum = goodslist.Count;
            lastCount = daojuList.Count;
            for (_i = 0; _i < daojunum; _i++)
            {
                if (_i < lastCount)
                {
                    _item = daojuList[_i];
                    _item.Modeler.SetInfo(goodslist[_i], false, 3);
                }
                else
                {
                    Transform _clone = Instantiate(Viewer.DaojuItem) as Transform;
                    _clone.parent = Viewer.DaojuGrid.gameObject.transform;
                    _clone.gameObject.name = _i.ToString();//新装备特效名
                    _clone.localPosition = new Vector3(0, 0, 0);
                    _clone.localScale = new Vector3(1, 1, 1);
                    _item = new C_EquipBagItem();
                    _item.Build(_clone.gameObject, this.transform);
                    _item.Modeler.SetInfo(goodslist[_i], true, 3);
                    daojuList.Add(_item);
                }
                _item.setViewActive(true);
            }
            // Hides leftover pooled items that no longer have a good to show.
            for (_j = daojunum; _j < lastCount; _j++)
            {
                _item = daojuList[_j];
                _item.setViewActive(false);
            }

            // Asks the grid to lay out its children again, because items were shown, hidden or
            // added above.
            Viewer.DaojuGrid.repositionNow = true;

            // With scrolling, the grid is shifted 640 to the left. The coroutine then moves each
            // item to local x 640 so the items slide in and cancel that shift.
            if (_scroll)
            {
                Viewer.DaojuGrid.transform.localPosition = new Vector3(-640, 125, 0);
                StartCoroutine(daojuPalyAnimation());
            }
            else
            {
                Viewer.DaojuGrid.transform.localPosition = new Vector3(0, 125, 0);
            }
        }
        else if (_bagType == 11)
        {
            // Treasure branch: same pooling as the props branch, using baowuList and TreasureItem.
            btnType = 1;
            Viewer.DaojuGrid.gameObject.SetActive(false);
            Viewer.TreasureGrid.gameObject.SetActive(true);

            // Treasures come from type 11 and are ordered by treasureListSort, which puts equipped
            // ones first.
            goodslist = treasureListSort(_root.BagDataInc.getGoodsByType(11));
            baowunum = goodslist.Count;
            lastCount = baowuList.Count;
            for (_i = 0; _i < baowunum; _i++)
            {
                if (_i < lastCount)
                {
                    _item = baowuList[_i];
                    _item.Modeler.SetInfo(goodslist[_i], false, 4);
                }
                else
                {
                    Transform _clone = Instantiate(Viewer.TreasureItem) as Transform;
                    _clone.parent = Viewer.TreasureGrid.gameObject.transform;
                    _clone.gameObject.name = _i.ToString();
                    _clone.localPosition = new Vector3(0, 0, 0);
                    _clone.localScale = new Vector3(1, 1, 1);
                    _item = new C_EquipBagItem();
                    _item.Build(_clone.gameObject, this.transform);
                    _item.Modeler.SetInfo(goodslist[_i], true, 4);
                    baowuList.Add(_item);
                }
                _item.setViewActive(true);
            }

            // Hides leftover pooled treasure items.
            for (_j = baowunum; _j < lastCount; _j++)
            {
                _item = baowuList[_j];
                _item.setViewActive(false);
            }

            Viewer.TreasureGrid.repositionNow = true;

            if (_scroll)
            {
                Viewer.TreasureGrid.transform.localPosition = new Vector3(-640, 125, 0);
                StartCoroutine( baowuPalyAnimation());
            }
            else
            {
                Viewer.TreasureGrid.transform.localPosition = new Vector3(0, 125, 0);
            }
        }
        // Runs after either branch. It updates the tab sprites and the capacity label for the tab
        // now shown and resets the scroll view.
        initBtnMenus(btnType);
        refreshBagCapacity(btnType);

        Viewer.Scroll.ResetPosition();
    }


    private IEnumerator baowuPalyAnimation()
    {
        // Waits three end-of-frames after BagInit set repositionNow before it reads each item's y
        // position.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        for (int _i = 0; _i < baowunum; _i++)
        {
            // Only the first 8 items are tweened. The delay is 0.08 * i, so item 7 starts at 0.56
            // s and each tween lasts 0.3 s. Later items jump straight to x 640. The curve starts
            // with slope 2 and eases to slope 0 at the end.
            if (_i < 8)
            {
                TweenPosition _tp = TweenPosition.Begin(this.baowuList[_i].Viewer.gameObject, 0.3f, new Vector3(640, baowuList[_i].Viewer.transform.localPosition.y, 0));
                _tp.delay = 0.08f * _i;
                _tp.animationCurve = new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1, 1, 0, 0));
            }
            else
            {
                baowuList[_i].Viewer.transform.localPosition = new Vector3(640, baowuList[_i].Viewer.transform.localPosition.y, 0);
            }
        }

    }

    /// <summary>
    /// Props version of baowuPalyAnimation, driven by daojunum and daojuList.
    /// </summary>
    private IEnumerator daojuPalyAnimation()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        for (int _i = 0; _i < daojunum; _i++)
        {
            if (_i < 8)
            {
                TweenPosition _tp = TweenPosition.Begin(this.daojuList[_i].Viewer.gameObject, 0.3f, new Vector3(640, daojuList[_i].Viewer.transform.localPosition.y, 0));
                _tp.delay = 0.08f * _i;
                _tp.animationCurve = new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1, 1, 0, 0));
            }
            else
            {
                daojuList[_i].Viewer.transform.localPosition = new Vector3(640, daojuList[_i].Viewer.transform.localPosition.y, 0);
            }
        }

    }

    //按钮
    private void initBtnMenus(int _type)
    {
        // The selected tab gets the "bt_006" sprite and every other tab gets "bt_007". Both the
        // sprite and the button's normal sprite are set, so hover and release keep the same look.
        btnType = _type;
        for (int _i = 0; _i < 2; _i++)
        {
            if (btnType == _i)
            {
                Viewer.BtnMenuS[_i].spriteName = "bt_006";
                Viewer.BtnMenuB[_i].normalSprite = "bt_006";
            }
            else
            {
                Viewer.BtnMenuS[_i].spriteName = "bt_007";
                Viewer.BtnMenuB[_i].normalSprite = "bt_007";
            }
        }
        if (btnType == 2)
        {
            Viewer.SellBtn.gameObject.SetActive(false);
        }
        else
        {
            Viewer.SellBtn.gameObject.SetActive(true);
        }
    }

    private void refreshBagCapacity(int _btntype)
    {
        if (_btntype == 0)
        {
            // The props label shows daojunum, which counts only the types kept by DaojuListSort,
            // over this tab's bagsize entry.
            Viewer.Capacity.text = daojunum + "/" + _root.UserInfo["bagsize"][BagParam.BagBtnType[_btntype]].AsInt;
        }
        else
        {
            // The treasures label counts unused type 11 goods rather than baowunum. For example, 3
            // unused treasures with a bagsize of 50 shows "3/50".
            Viewer.Capacity.text = _root.BagDataInc.getUnusedGoodsByType(11).Count + "/" + _root.UserInfo["bagsize"][BagParam.BagBtnType[_btntype]].AsInt;
        }
    }

    /// <summary>
    /// 道具栏的物品排序
    /// 经验书->经验卡->合成材料->武将碎片->武将招募->礼包->任务物品
    /// </summary>
    /// <param name="goodslist"></param>
    /// <returns></returns>
    public List<Goods> DaojuListSort(List<Goods> goodslist)
    {
        // Puts items into buckets by type in the order 0, 15, 8, 3, 9, 4, 10. Each pass keeps the
        // input order. Items of any other type are dropped, so the result can be shorter than the
        // input. A null input gives an empty list.
        List<Goods> sortedList = new List<Goods>();
        if (goodslist == null)
        {
            return sortedList;
        }
        int goodsNum = goodslist.Count;
        int i = 0;
        //经验书
        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 0)
            {
                sortedList.Add(goodslist[i]);
            }
        }
        //经验卡
        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 15)
            {
                sortedList.Add(goodslist[i]);
            }
        }

        //合成材料
        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 8)
            {
                sortedList.Add(goodslist[i]);
            }
        }

        //武将碎片
        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 3)
            {
                sortedList.Add(goodslist[i]);
            }
        }

        //5.武将招募
        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 9)
            {
                sortedList.Add(goodslist[i]);
            }
        }
        //6.礼包
        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 4)
            {
                sortedList.Add(goodslist[i]);
            }
        }

        for (i = 0; i < goodsNum; i++)
        {
            if (goodslist[i].getType() == 10)//任务物品
            {
                sortedList.Add(goodslist[i]);
            }
        }
        return sortedList;


    }

    /// <summary>
    /// 宝物已装备 未装备 然后品质(强化等级/星级)
    /// </summary>
    /// <param name="goodslist"></param>
    /// <returns></returns>
    public List<Goods> treasureListSort(List<Goods> goodslist)
    {
        // Puts goods with a hero id above 0 first, then those with a hero id of 0. Goods with a
        // negative hero id are dropped. Each group is then ordered by stars, high to low, and ties
        // by strength level, high to low. For example, 3 stars/lv5, 4/lv1, 3/lv9 becomes 4/lv1,
        // 3/lv9, 3/lv5.
        List<Goods> sortedList = new List<Goods>();

        foreach (Goods goodsitem in goodslist)
        {
            if (0 < goodsitem.getHeroId())
            {
                sortedList.Add(goodsitem);
            }
        }
        // offset marks the boundary between the equipped and unequipped groups. The two sorts
        // below never move an item across it.
        int offset = sortedList.Count;

        foreach (Goods goodsitem in goodslist)
        {
            if (goodsitem.getHeroId() == 0)
            {
                sortedList.Add(goodsitem);
            }
        }

        int num = sortedList.Count;
        Goods _item;
        // Sorts the unequipped range by comparing each position with every later one and swapping.
        // This is quadratic and does not keep the order of equal items.
        for (int i = offset; i < num; i++)
        {
            for (int j = i + 1; j < num; j++)
            {
                bool swap = false;
                if (sortedList[i].getStars() < sortedList[j].getStars())
                {
                    swap = true;
                }
                else if (sortedList[i].getStars() == sortedList[j].getStars() && sortedList[i].getStrengthlevel() < sortedList[j].getStrengthlevel())
                {
                    swap = true;
                }
                if (swap)
                {
                    _item = sortedList[j];
                    sortedList[j] = sortedList[i];
                    sortedList[i] = _item;
                }
            }
        }

        // Same sort applied to the equipped range [0, offset).
        for (int i = 0; i < offset; i++)
        {
            for (int j = i + 1; j < offset; j++)
            {
                bool swap = false;
                if (sortedList[i].getStars() < sortedList[j].getStars())
                {
                    swap = true;
                }
                else if (sortedList[i].getStars() == sortedList[j].getStars() && sortedList[i].getStrengthlevel() < sortedList[j].getStrengthlevel())
                {
                    swap = true;
                }
                if (swap)
                {
                    _item = sortedList[j];
                    sortedList[j] = sortedList[i];
                    sortedList[i] = _item;
                }
            }
        }
        return sortedList;
    }

    public void Destroy() {

        // Removes the two subscriptions made in init. Without this, the replies could still reach
        // this model.
        EventCenter.instance().remove(this, "Php_13_8");
        EventCenter.instance().remove(this, "Php_13_2");
        cleanControls();
    }

    private void cleanControls() {
    }
}
