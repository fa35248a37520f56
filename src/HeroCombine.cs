/*
 * Runs three hero screens: the advancement comparison, one card in the hero list, and the hero
 * sale list. M_GeneralsAdvanced shows the current hero beside its next stage with costs and sends
 * request 18-2. On success it refreshes data, re-renders, plays a transition and opens a success
 * panel 0.9 seconds later. M_GeneralsItem renders one hero and opens the strengthen, detail or
 * advancement screens. M_GeneralsSell lists sellable heroes in a pooled grid, totals the copper of
 * the selected back ids and sends request 18-3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_GeneralsAdvanced : ModelBase
{
    public V_GeneralsAdvanced Viewer;
    public C_GeneralsAdvanced Controller;
    //记录上级操作是否进阶
    private bool hasAdvanced = false;
    /// <summary>
    /// Replaced on every initView call. After a successful advance it is the hero reloaded by back
    /// id, not the object first passed in.
    /// </summary>
    private Hero heroInfo;
    /// <summary>
    /// Chooses where on_return_click goes. A value of 1 leads back to the squad flow; any other
    /// value restores C_PeopleInfo and C_Generals. M_GeneralsItem.LevelUp passes 2.
    /// </summary>
    private int markTag;
    //武将进阶所需要的等级限制
    private int nextNeedLv;
    //武将当前等级
    private int currentLv;
    /// <summary>
    /// True from a successful 18-2 reply until advanceSuccess runs about 0.9 seconds later. While
    /// it is set, the advance and select-hero clicks are ignored, so a second request cannot start
    /// during the animation.
    /// </summary>
    private bool animationOn = false;
    public M_GeneralsAdvanced()
        : base()
    {
    }
    //---------------------------------初始化--------------------------
    public void init()
    {
        AddEventListener();
    }
    /// <summary>
    /// Fills slot 0 of each paired view array with the current hero and slot 1 with its next stage,
    /// then fills the cost slots. Php_18_2 also calls it to re-render after an advance.
    /// </summary>
    public void initView(Hero hero, int _markTag)
    {
        // This reset happens on every call, so Php_18_2 must set hasAdvanced only after its own
        // initView call.
        hasAdvanced = false;
        heroInfo = hero;
        markTag = _markTag;
        SceneConfig sc = SceneConfig.instance();
        List<Hero> teamlist = _root.heroService.getAllHerosPositionGreaterThanZero();
        Viewer.Icon[0].mainTexture = sc.LoadTexture("DialogHead/" + heroInfo.getQuanjiangpic2(), "GeneralsAdvanced");
        Viewer.Icon[0].MakePixelPerfect();
        Viewer.Name[0].text = ColorBgUtil.getNameColorBgIndex(heroInfo.getColor()) + heroInfo.getName();
        Viewer.ForwardLevel[0].text = "+" + heroInfo.getForwardlevel();

        //所需等级
        string[] forwardsteparr = heroInfo.getForwardstep().Split(',');
        // Forwardstep is a comma list of pipe pairs, one pair per forward level. The level indexes
        // the list directly and is clamped to the last entry when it runs past the end. Example:
        // with three entries p|s0,p|s1,p|s2 and forward level 3, index 2 is used and s2 is looked
        // up in sg_hero_forward. Field C of that entry is the strength level needed to advance.
        int forwardlv = heroInfo.getForwardlevel();
        if (forwardsteparr.Length == forwardlv)
        {
            forwardlv -= 1;
        }
        string[] forwardstepid = forwardsteparr[forwardlv].Split('|');
        JSONNode forwardStep = _root.getData("sg_hero_forward", forwardstepid[1]);
        nextNeedLv = forwardStep["C"].AsInt;

        currentLv = heroInfo.getStrengthlevel();
        // Shown as current / required, for example 40 / 50, in red when short. on_forward_click
        // repeats the same comparison to block the request.
        Viewer.Level[0].text = currentLv + " / " + nextNeedLv;
        if (currentLv < nextNeedLv)
        {
            Viewer.Level[0].color = Color.red;
        }

        Viewer.QuatityLevel[0].text = heroInfo.getQuality().ToString();
        Viewer.NationIcons[0].spriteName = HeroUtil.getNationSpriteName(heroInfo.getNation(), heroInfo.getStars());
        Viewer.Hp[0].text = HeroUtil.caculate_hp(heroInfo, teamlist).ToString();
        Viewer.Attack[0].text = HeroUtil.caculate_atk(heroInfo, teamlist).ToString();
        Viewer.Def[0].text = HeroUtil.caculate_def(heroInfo, teamlist).ToString();
        Viewer.MDef[0].text = HeroUtil.caculateMagicDef(heroInfo, teamlist).ToString();

        //进阶对比
        int[] starsList = { heroInfo.getStars(), 0 };
        // Lights the first N left-side stars, where N is the hero's star count. Slot 1 of
        // starsList is filled once the next stage is known.
        for (int i = 0; i < Viewer.LStars.Length; i++)
        {
            if (i < starsList[0])
                Viewer.LStars[i].SetActive(true);
            else
                Viewer.LStars[i].SetActive(false);            
        }
        Viewer.StarGrids[0].Reposition();

        Viewer.RightBody.SetActive(true);
        // The screen shows a cap at forward level 6 for a hero at position 0 and at level 7 for
        // any hero. At the cap, the right panel and every cost slot are hidden, the cost reads 0
        // and the top marker shows. Nothing below runs, so nextNeedLv keeps the value computed
        // above.
        if (heroInfo.getPosition() == 0 && heroInfo.getForwardlevel() >= 6)
        {
            Viewer.RightBody.SetActive(false);
            for (int i = 0; i < Viewer.Items.Length; i++)
            {
                Viewer.Items[i].SetActive(false);
            }
            Viewer.CostMoney.text = "0";
            Viewer.ToTop.SetActive(true);
            return;
        }
        if (heroInfo.getForwardlevel() >= 7)
        {
            Viewer.RightBody.SetActive(false);
            for (int i = 0; i < Viewer.Items.Length; i++)
            {
                Viewer.Items[i].SetActive(false);
            }
            Viewer.CostMoney.text = "0";
            Viewer.ToTop.SetActive(true);
            return;
        }
        // Hidden explicitly because an earlier call may have shown it.
        Viewer.ToTop.SetActive(false);
  
        // The next stage is a separate Hero built from the same back data and then overlaid with
        // sg_hero data. If heroevolution is non-empty, column 1 of row forwardlevel+1 gives that
        // sg_hero id, so level 2 reads row 3. Otherwise the hero's own id is used.
        Hero advanceHero = new Hero();
        advanceHero.setBackData(heroInfo.BackData);
        string heroevolution = heroInfo.getHeroevolution();
        string advanceid = heroInfo.getId().ToString();
        if (string.Empty != heroevolution)
        {
            string[][] heroevodatas = StringUtil.str2Array(heroevolution);
            advanceid = heroevodatas[heroInfo.getForwardlevel() + 1][1];
        }
        advanceHero.setData(_root.getData("sg_hero", advanceid));
        advanceHero.setForwardlevel(heroInfo.getForwardlevel() + 1);
        Viewer.Icon[1].mainTexture = sc.LoadTexture("DialogHead/" + advanceHero.getQuanjiangpic2(), "GeneralsAdvanced");
        Viewer.Icon[1].MakePixelPerfect();
        Viewer.Name[1].text = ColorBgUtil.getNameColorBgIndex(advanceHero.getColor()) + advanceHero.getName();
        Viewer.ForwardLevel[1].text = "+" + advanceHero.getForwardlevel();
        Viewer.Level[1].text = currentLv.ToString();
        Viewer.QuatityLevel[1].text = advanceHero.getQuality().ToString();
        starsList[1] = advanceHero.getStars();
        // The loop is bounded by LStars.Length but writes RStars, so both arrays must have the
        // same length.
        for (int i = 0; i < Viewer.LStars.Length; i++)
        {
            if (i < starsList[1])
                Viewer.RStars[i].SetActive(true);
            else
                Viewer.RStars[i].SetActive(false);
        }
        Viewer.StarGrids[1].Reposition();

        // Applies to both sides. More than 4 stars shows the senior background and blanks the
        // plain one. With 4 or fewer, the plain background is chosen by star count; 3 stars asks
        // getHeroIconBgSpriteByStars(3).
        for (int i = 0; i < 2; i++)
        {
            if (starsList[i] > 4)
            {
                Viewer.SeniorHeroBg[i].gameObject.SetActive(true);
                Viewer.LowHeroBg[i].spriteName = string.Empty;
            }
            else
            {
                Viewer.SeniorHeroBg[i].gameObject.SetActive(false);
                Viewer.LowHeroBg[i].spriteName = _root.getHeroIconBgSpriteByStars(starsList[i]);
            }
        }

        Viewer.NationIcons[1].spriteName = HeroUtil.getNationSpriteName(advanceHero.getNation(), advanceHero.getStars());
        Viewer.Hp[1].text = HeroUtil.caculate_hp(advanceHero, teamlist, false).ToString();
        Viewer.Attack[1].text = HeroUtil.caculate_atk(advanceHero, teamlist, false).ToString();
        Viewer.Def[1].text = HeroUtil.caculate_def(advanceHero, teamlist, false).ToString();
        Viewer.MDef[1].text = HeroUtil.caculateMagicDef(advanceHero, teamlist, false).ToString();

        //caculate advance costs
        heroInfo.setForwardlevel(heroInfo.getForwardlevel() - 1);
        string[][] herostep = StringUtil.str2Array(heroInfo.getForwardstep());
        string herostepid = herostep[heroInfo.getForwardlevel()][1];
        // A null result leaves the cost label and slots as they were.
        JSONNode forwarddata = _root.heroService.getHeroForwardData(herostepid);
        if (null != forwarddata)
        {
            // i walks each list while z keeps counting across both, so card slots follow item
            // slots. Two items and one card fill slots 0, 1 and 2, and Items must hold that many
            // slots.
            int i = 0;
            int z = 0;
            // Every slot is hidden first; only the slots filled below are shown again.
            for (; i < Viewer.Items.Length; i++)
            {
                Viewer.Items[i].SetActive(false);
            }
            Viewer.CostMoney.text = forwarddata["copper"];
            string itemsstr = forwarddata["items"];
            if (string.Empty != itemsstr)//消耗道具不为空
            {
                Goods itemTemp = null;
                List<Goods> itemlist = null;
                string[][] itemdatas = StringUtil.str2Array(itemsstr);
                // Each item row holds an item id and the required count.
                for (i = 0; i < itemdatas.Length; ++i, z++)
                {
                    itemlist = _root.BagDataInc.getGoodsByItemId(int.Parse(itemdatas[i][0]), true);
                    Viewer.Items[z].SetActive(true);
                    int itemNum = int.Parse(itemdatas[i][1]);
                    // With several matching entries, the shown amount is the number of entries;
                    // with exactly one, it is that entry's stack count. Example with 5 needed: one
                    // entry holding 3 shows red 3/5, one entry holding 6 shows white 6/5, and six
                    // entries show green 6/5.
                    int itemCount = itemlist.Count;
                    if (itemCount == 0)//缺少道具
                    {
                        // With none owned, a sample item still supplies the icon and colour.
                        itemTemp = _root.BagDataInc.LoadSampleById(itemdatas[i][0]);
                        Viewer.ItemNums[z].text = "[ff0000]0/" + itemNum;
                    }
                    else //拥有道具
                    {
                        itemTemp = itemlist[0];
                        if (itemCount > 1)
                        {
                            if (itemCount < itemNum)                           
                                Viewer.ItemNums[z].text = "[ff0000]" + itemCount + "/" + itemNum;
                            else
                                Viewer.ItemNums[z].text = "[00ff00]" + itemCount + "/" + itemNum;
                        }
                        else
                        {
                            if (itemTemp.getCount() < itemNum)
                                Viewer.ItemNums[z].text = "[ff0000]" + itemTemp.getCount() + "/" + itemNum;
                            else
                                Viewer.ItemNums[z].text = "[ffffff]" + itemTemp.getCount() + "/" + itemNum;
                        }
                    }
                    Viewer.ItemIcons[z].atlas = Viewer.ItemIconAtlas;
                    Viewer.ItemIcons[z].spriteName = itemTemp.getSmallIcon();
                    Viewer.ItemIconBgs[z].spriteName = ColorBgUtil.getBgColor1ByIndex(itemTemp.getColor());
                }
            }
            string cardsstr = forwarddata["card"];
            if (string.Empty != cardsstr)//进阶需要的武将
            {
                Hero cardTemp = null;
                List<Hero> cardlist = null;
                string[][] cardsdata = StringUtil.str2Array(cardsstr);
                for (i = 0; i < cardsdata.Length; ++i, z++)
                {
                    // Each card row holds a hero id and the required count. Owned copies are
                    // counted as list entries, so 1 owned of 2 needed shows red 1/2.
                    cardlist = _root.heroService.getHerosByHeroId(cardsdata[i][0], true);
                    Viewer.Items[z].SetActive(true);
                    int cardNum = int.Parse(cardsdata[i][1]);
                    if (cardlist.Count < 1)
                    {
                        cardTemp = _root.heroService.LoadSampleById(cardsdata[i][0]);
                        Viewer.ItemNums[z].text = "[ff0000]0/" + cardNum;
                    }
                    else 
                    {
                        cardTemp = cardlist[0];
                        if (cardlist.Count < cardNum)
                            Viewer.ItemNums[z].text = "[ff0000]" + cardlist.Count + "/" + cardNum;
                        else
                            Viewer.ItemNums[z].text = "[00ff00]" + cardlist.Count + "/" + cardNum;
                    }
                    // Item and card fills share the same icon sprites, so each fill sets its own
                    // atlas.
                    Viewer.ItemIcons[z].atlas = Viewer.HeroIconAtlas;
                    Viewer.ItemIcons[z].spriteName = cardTemp.getHeroIcon();
                    Viewer.ItemIconBgs[z].spriteName = ColorBgUtil.getBgColor1ByIndex(cardTemp.getColor());
                }
            }//end进阶需要的武将
        }
    }
    //------------------------------------------------------------------
    //--------------------------事件处理--------------------------
    private void AddEventListener()
    {
        // Registers for the asynchronous 18-2 reply, which is handled by Php_18_2. Button handlers
        // are named by string, so renaming a handler method must be matched here.
        EventCenter.instance().asyn_add(this, "Php_18_2");
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
        Viewer.AdvancedBtn.onClick.Add(new EventDelegate(this, "on_forward_click", new EventData(this,null)));
        Viewer.SelectHeroBtn.onClick.Add(new EventDelegate(this, "on_selectHero_click", new EventData(this, null)));
    }

    private void Php_18_2(EventData _v)
    {
        // Any code other than 0 skips the refresh, but checkNextNode is still sent below.
        int Mycode = (_v.Data as JSONNode)["code"].AsInt;
        if (Mycode == 0)
        {
            JSONNode content = (_v.Data as JSONNode)["content"];

            //刷新道具
            _root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
            //刷新武将
            _root.heroService.updateHeroList(content);
            //刷新财产信息
            _root.RefreshPurse(content["purse"]);
            _root.UserInfo["site"] = content["userinfo"]["site"];

            // Bag, hero and purse data are refreshed first, so this re-render reads new costs and
            // owned counts. It reloads the hero by back id and keeps the same markTag for the
            // return path.
            initView(_root.heroService.loadDataByBackId(heroInfo.getBackId()), markTag);

            hasAdvanced = true;

            // Blocks clicks until advanceSuccess clears it.
            animationOn = true;

            Transform heroAdvanceMC = Instantiate(Viewer.zhuangchangMC) as Transform;
            heroAdvanceMC.parent = Viewer.transform;
            heroAdvanceMC.localPosition = Vector3.zero;
            heroAdvanceMC.localScale = Vector3.one;
            // Unity's Invoke calls advanceSuccess by name after 0.9 seconds, which lets the
            // transition play first. Renaming that method breaks this call.
            Invoke("advanceSuccess", 0.9f);
        }
        // Sent on both success and failure.
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

    private void advanceSuccess()
    {
        // Opens the success panel under the view with heroInfo as left by the re-render in
        // Php_18_2, then lifts the click block.
        Transform panel = Instantiate(Viewer.AdvanceSuccessPanel) as Transform;
        panel.parent = Viewer.transform;
        panel.localPosition = Vector3.zero;
        panel.localScale = Vector3.one;
        HeroAdvanceSuccess Ctl = panel.GetComponent<HeroAdvanceSuccess>();
        Ctl.initData(heroInfo, _root);
        animationOn = false;
    }

    private void on_selectHero_click()
    {
        if (animationOn)
            return;
    }

    /// <summary>
    /// Checks run in order: an animation in progress, a strength level below the requirement, then
    /// a forward level of 7 or more. Only after all three pass is 18-2 sent with the hero's back
    /// id, and the reply reaches Php_18_2.
    /// </summary>
    private void on_forward_click()
    {
        if (animationOn)
            return;
        if (currentLv < nextNeedLv)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1822));
            return;
        }
        if (heroInfo.getForwardlevel() >= 7)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10190));
            return;
        }

        JSONNode json = new JSONClass();
        json["code"] = "18-2";
        json["data"] = new JSONClass();
        json["data"]["user_hero_id"] = heroInfo.getBackId();
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    private void on_return_click()
    {
        // With markTag 1, the info panel is hidden. The existing squad model is refreshed after an
        // advance; otherwise the squad screen is added. Any other markTag re-adds the info and
        // hero list screens that LevelUp hid. The advancement screen is removed last in both
        // cases.
        if (1 == markTag)
        {
            _root.MVCManagerInc.hide_control("C_PeopleInfo");
            if (hasAdvanced)
            {
                //刷新上阵武将列表
                ((_root.MVCManagerInc.get_model("C_Squad")) as M_Squad).refresh() ;
            }
            else
            {
                _root.MVCManagerInc.add_control("C_Squad");
            }
        }
        else
        {
            _root.MVCManagerInc.add_control("C_PeopleInfo");
            _root.MVCManagerInc.add_control("C_Generals");
        }
        _root.MVCManagerInc.del_control("C_GeneralsAdvanced");
    }

    //--------------------------------------------------------------
    //--------------------------------------------------------------
    public void Destroy()
    {
        // Drops the 18-2 listener and releases the textures that initView loaded under the
        // GeneralsAdvanced group.
        EventCenter.instance().remove(this, "Php_18_2");
        SceneConfig.instance().ReleaseTexture("GeneralsAdvanced");
    }
}

/// <summary>
/// 神将界面Item
/// </summary>
public class M_GeneralsItem : ModelBase
{
    public V_GeneralsItem Viewer;
    public C_GeneralsItem Controller;

    /// <summary>
    /// Kept so the click handlers reload a current Hero from heroService rather than reuse the one
    /// captured in initData.
    /// </summary>
    private string herobackId;
    private Hero heroInfo;

    public M_GeneralsItem() : base()
    { }

    public void init()
    {
        AddEventListener();
    }
    #region 界面初始化
    public void initData(Hero _hero)
    {
        heroInfo = _hero;
        herobackId = heroInfo.getBackId();
        Viewer.Name.text = heroInfo.getName();
        int color = heroInfo.getColor();
        Viewer.Name.color = ColorBgUtil.getColorBgIndex(color);

        Viewer.Lv.text = "Lv." + heroInfo.getStrengthlevel();
        Viewer.Profession.spriteName = HeroUtil.getNationSpriteName(heroInfo.getNation(), heroInfo.getStars());
        Viewer.ForwardLv.text = "+" + heroInfo.getForwardlevel();
        string heroIconSprite = HeroIconUtil.getHeadPicBySelf(heroInfo, _root);
        Viewer.Icon.spriteName = heroIconSprite;
        Viewer.Icon.gameObject.GetComponent<UIButton>().normalSprite = heroIconSprite;
        Viewer.QuanlityIcon.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
        int i = 0, l = Viewer.Stars.Length;
        int starnum = heroInfo.getStars();
        for (i = 0; i < l; i++)
        {
            if (i < starnum)
                Viewer.Stars[i].SetActive(true);
            else
                Viewer.Stars[i].SetActive(false);
        }
        Viewer.StarGrid.Reposition();
        Viewer.Quanlity.text = "" + heroInfo.getQuality();

        // Position 0 swaps the strength button for the fashion button; any other position shows
        // strength. A negative position also hides the on-stage label, and this method never shows
        // it again.
        int heroPos = heroInfo.getPosition();
        if (heroPos == 0)
        {
            Viewer.StrengthBtnObj.SetActive(false);
            Viewer.FashionClothBtnObj.SetActive(true);
        }
        else
        {
            Viewer.StrengthBtnObj.SetActive(true);
            Viewer.FashionClothBtnObj.SetActive(false);
        }
        if (heroPos < 0)
        {
            Viewer.OnStageLabelObj.SetActive(false);
        }
    }
    #endregion
    //--------------------给界面注册事件--------------------
    #region 事件注册
    private void AddEventListener()
    {
        // The icon and level-up buttons share on_click and are told apart by the EventData name.
        // Names other than the two handled cases are ignored.
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroInfo")));
        Viewer.LvUpBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "LevelUp")));
        Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_strength_click", new EventData(this, null)));
        Viewer.FashionClothBtn.onClick.Add(new EventDelegate(this, "on_fashionCloth_click", new EventData(this, null)));
    }
    private void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "HeroInfo":
                HeroInfoClick();
                break;
            case "LevelUp":
                LevelUp();
                break;
        }
    }
    #endregion
    //-------------------------------------------------------
    /// <summary>
    /// 英雄强化
    /// </summary>
    private void on_strength_click()
    {
        // Opens strengthening with a freshly loaded hero and mode 2, then hides the info panel.
        C_HeroStrength ctl = new C_HeroStrength();
        _root.MVCManagerInc.add_control("C_HeroStrength", ctl);
        ctl.Modeler.setInfo(_root.heroService.loadDataByBackId(herobackId), 2);
        _root.MVCManagerInc.hide_control("C_PeopleInfo");
    }

    /// <summary>
    /// 时装
    /// </summary>
    private void on_fashionCloth_click()
    {
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
    }

    /// <summary>
    /// 武将详情
    /// </summary>
    private void HeroInfoClick()
    {
        C_HeroInfo controler = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", controler);
        controler.Modeler.SetInfo(_root.heroService.loadDataByBackId(herobackId), 2);
    }

    /// <summary>
    /// 点击武将升级
    /// </summary>
    private void LevelUp()
    {
        // Blocks heroes with fewer than 4 stars unless they are at position 0; heroes with 4 stars
        // or more always pass. A 3-star hero at position 2 gets the tip, while the same hero at
        // position 0 opens.
        if (heroInfo.getStars() < 4 && heroInfo.getPosition() != 0) //是否在出阵中
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10191));
            return;
        }
        C_GeneralsAdvanced controler = new C_GeneralsAdvanced();
        _root.MVCManagerInc.add_control("C_GeneralsAdvanced", controler);
        // markTag 2 makes the advancement screen's return re-add C_PeopleInfo and C_Generals,
        // which are hidden just below.
        controler.Modeler.initView(_root.heroService.loadDataByBackId(herobackId), 2);

        _root.MVCManagerInc.hide_control("C_Generals");
        _root.MVCManagerInc.hide_control("C_PeopleInfo");

        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

    public void Destroy()
    {

    }
}

public class M_GeneralsSell : ModelBase
{
    public C_GeneralsSell Controler;
    public V_GoodsSell Viewer;

    /// <summary>
    /// Pool of row controllers reused across SellInit calls. Rows beyond the current list are
    /// hidden, never destroyed.
    /// </summary>
    private List<C_HeroSelectItem> itemList;
    /// <summary>
    /// Back ids of the selected heroes in selection order, with duplicates kept as added.
    /// </summary>
    private List<string> selectIds;
    private int sellPrice;

    public M_GeneralsSell()
        : base()
    {

    }

    public void init()
    {
        // The lists are created only on the first init, so a later init keeps the pool and the
        // current selection.
        if (null == itemList)
        {
            itemList = new List<C_HeroSelectItem>();
            selectIds = new List<string>();
            sellPrice = 0;
        }
        EventCenter.instance().asyn_add(this, "Php_18_3");// 武将出售

        Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, null)));
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_Return_Click", new EventData(this, null)));
        Viewer.StarSortBtn.onClick.Add(new EventDelegate(this, "on_StarSort_Click", new EventData(this, null)));

        SellInit();
    }

    private void on_Return_Click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
    }

    private void on_Sell_Click()
    {
        // An empty selection shows a tip instead of the confirm panel. The panel states the count
        // and total, and its confirm callback is onSellConfirm.
        if (selectIds.Count == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10192));
            return;
        }

        Transform panel = Instantiate(Viewer.TipsPanel) as Transform;
        panel.parent = SceneConfig.instance().NGUIRoot;
        panel.localScale = new Vector3(1, 1, 1);
        panel.localPosition = new Vector3(0, 0, 0);
        TipPanel confirmpanel = panel.GetComponent<TipPanel>();
        confirmpanel.confirm = onSellConfirm;
        confirmpanel.init(_root.getLanguageByCode(10059),
            _root.getLanguageByCode(10193) + selectIds.Count + _root.getLanguageByCode(10194) +
            _root.getLanguageByCode(10195) + sellPrice + _root.getLanguageByCode(10014));
    }

    private void on_StarSort_Click()
    {
        // Opens the pick-by-star panel with markTag 2.
        Transform panel = Instantiate(Viewer.SellByStar) as Transform;
        panel.parent = SceneConfig.instance().NGUIRoot;
        panel.localScale = new Vector3(1, 1, 1);
        panel.localPosition = new Vector3(1f, 1f, 1f);
        SellEquipByStar ctrl = panel.GetComponent<SellEquipByStar>();
        ctrl.init(_root);
        ctrl.setMarkTag(2);
    }

    private void onSellConfirm()
    {
        /* 18-3 出售武将接口    数据：
         * user_hero_ids
         */
        JSONNode json = new JSONClass();
        json["code"] = "18-3";
        json["data"] = new JSONClass();

        // Sends every selected back id as a JSON array under user_hero_ids. Php_18_3 handles the
        // reply.
        JSONArray herolist = new JSONArray();
        int c = selectIds.Count;
        for (int i = 0; i < c; i++)
        {
            herolist[i] = selectIds[i];
        }
        json["data"]["user_hero_ids"] = herolist;

        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    private void SellInit()
    {
        List<Hero> herolist = _root.heroService.getAllHeros();
        herolist = heroListSort(herolist);
        int lastcount = herolist.Count;
        int countnow = itemList.Count;
        C_HeroSelectItem item;
        Transform role;

        Transform grid = Viewer.ScrollGrid.transform;
        // Reuses pooled rows first and instantiates only the shortfall. With 5 pooled rows and 8
        // sellable heroes, rows 0 to 4 are reused and rows 5 to 7 are created. With 3 sellable
        // heroes, rows 3 and 4 are hidden by the loop below. Each row gets its hero with mode 3
        // and is unticked.
        for (int i = 0; i < lastcount; ++i)
        {
            if (i < countnow)
            {
                item = itemList[i];
            }
            else
            {
                role = Instantiate(Viewer.HeroSellItem) as Transform;
                role.parent = grid;
                role.gameObject.name = i.ToString();
                role.localPosition = Vector3.zero;
                role.localScale = Vector3.one;
                item = new C_HeroSelectItem();
                item.Build(role.gameObject, this.transform);
                itemList.Add(item);
            }
            item.Modeler.setInfo(herolist[i], i, 3);
            item.Modeler.setValue(false);
        }
        Viewer.StarSortBtn.gameObject.SetActive(true);
        for (int i = lastcount; i < countnow; ++i)
        {
            item = itemList[i];
            item.setViewActive(false);
        }
        refrashSellNums();
    }

    /// <summary>
    /// 显示出售数量
    /// </summary>
    private void refrashSellNums()
    {
        // Rebuilt from scratch each time by loading every selected hero and summing its sell
        // copper; ids worth 100 and 250 give 350.
        sellPrice = 0;
        Viewer.SellNum.text = selectIds.Count.ToString();
        Hero tempHero;
        foreach (string id in selectIds)
        {
            tempHero = _root.heroService.loadDataByBackId(id);
            sellPrice += tempHero.getSellcopper();
        }
        Viewer.SellMoney.text = sellPrice.ToString();
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void onSelectChange(string _id, bool boo)
    {
        // Add does not check for duplicates and Remove drops only one occurrence. Each row must
        // therefore report a change only when its state actually flips.
        if (boo)
            selectIds.Add(_id);
        else
            selectIds.Remove(_id);
        refrashSellNums();
    }

    public void onSellHeroByStarConfirm(bool[] _status)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Applies the per-star flags to every pooled row, including hidden ones.
            itemList[i].Modeler.setValueByStar(_status);
        }
    }

    private void Php_18_3(EventData _v)
    {
        int Mycode = (_v.Data as JSONNode)["code"].AsInt;
        if (Mycode == 0)
        {
            JSONNode content = (_v.Data as JSONNode)["content"];
            _root.heroService.updateHeroList(content);
            _root.RefreshPurse(content["purse"]);
            // The tip uses sellPrice from before the sale, and SellInit below recomputes it from
            // the cleared selection, so this order matters.
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10196) + sellPrice + _root.getLanguageByCode(10014));
            // Cleared before SellInit so that the reused rows, which SellInit unticks, match an
            // empty selection.
            selectIds.Clear();
            SellInit();
        }
    }

    /// <summary>
    /// Keeps only heroes with a negative position, 4 stars or fewer and forward level 0. It then
    /// orders them by sell copper, highest first, by swapping any later hero worth more into slot
    /// c. For example, 50, 200, 100 ends as 200, 100, 50. Heroes with equal prices may change their
    /// relative order.
    /// </summary>
    public List<Hero> heroListSort(List<Hero> herolist)
    {
        List<Hero> selllist = new List<Hero>();
        foreach (Hero hero in herolist)
        {
            if ((hero.getPosition() < 0) &&
                (hero.getStars() <= 4) &&
                (hero.getForwardlevel() == 0))
            {
                selllist.Add(hero);
            }
        }
        Hero tempHero;
        int count = selllist.Count;

        for (int c = 0; c < count; ++c)
        {
            for (int d = c + 1; d < count; ++d)
            {
                if (selllist[c].getSellcopper() < selllist[d].getSellcopper())
                {
                    tempHero = selllist[d];
                    selllist[d] = selllist[c];
                    selllist[c] = tempHero;
                }
            }
        }
        return selllist;
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_18_3");
    }
}
