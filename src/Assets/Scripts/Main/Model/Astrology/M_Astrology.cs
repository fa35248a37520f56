/*
 * Drives the astrology screen. init binds every button to a handler method by name, subscribes to
 * the five Php_22_x server replies and requests the screen state with 22-1. Each reply handler
 * ends in Php_22_1, which rewrites the labels, the progress bar, the four star slots, the five
 * aster slots and the ten reward slots from the reply's content, then marks star/aster pairs whose
 * icons match. Aster, refresh and reward clicks either send requests 22-2 to 22-5 at once or first
 * open a confirmation box, remembering the choice in flag and m. Slot state shared across calls
 * lives in fields such as aster_id, rank, statue, iconType, id, Info and k, so Php_22_1 must fill
 * them before the click handlers read them.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections.Generic;

public class M_Astrology : ModelBase {
	
	public V_Astrology Viewer;
	public C_Astrology Controler;

	public int[] star_id = new int[4];//4个星宿映射ID
	/// <summary>
	/// Aster id per aster slot, filled by SetasterMap from the reply and sent by aster(i) when slot
	/// i is clicked.
	/// </summary>
	public int[] aster_id = new int[5];//5个随机星魂映射ID

	public List<int> status;//用于判断是否有匹配
	/// <summary>
	/// Per reward slot, the row passed to setUIInfo; on_click hands it to the prop tips for types
	/// 3, 9 and 10, and it stays null for kind-1 rewards.
	/// </summary>
	private JSONNode[] Info = new JSONNode[10];//存储10个物品信息
    /// <summary>
    /// Per reward slot display type chosen in SetReward (1, 3, 4, 5, 6, 7, 8, 9 or 10); setUIInfo
    /// picks the atlas and on_click picks the detail panel from it.
    /// </summary>
    public int[] iconType = new int[10];

	public int round;//每次重置星宿会增加轮次轮次不同消耗不同
	public int Curstars;//当前星数

    /// <summary>
    /// SetReward sets this to the entry index before calling setUIInfo, because setUIInfo writes
    /// slot k instead of taking an index.
    /// </summary>
    public int k;//记录Json数据的第几项
    JSONNode iconInfo;
    public Vector3 p = new Vector3(-229f, -6f, 0f);//5个随机星魂起始位置
    public Vector3[] position = new Vector3[5]{ new Vector3(-230f, -219f, 0f), new Vector3(-115f, -219f, 0f), new Vector3(0f, -219f, 0f), new Vector3(115f, -219f, 0f), new Vector3(230f, -219f, 0f) };//5个随机选择的从小到大排序 


	/// <summary>
	/// Compared with 16 by the aster and refresh handlers, which show a notice instead of acting at
	/// that count.
	/// </summary>
	public int num;//星宿数量
	public bool reward_num;//判断是否奖励
    public int remainfeashnum;//剩余兑换次数
    public int level;//用户等级
    /// <summary>
    /// True when Php_22_1 found at least one unlit star slot whose icon equals an aster's icon; it
    /// makes refresh and non-matching aster clicks ask for confirmation first.
    /// </summary>
    public bool statue;//判断是否可运转

    /// <summary>
    /// 1 means the tankuang5 box was opened by an aster click, so confirm sends 22-2 for slot m; 2
    /// means it was opened by the refresh button, so confirm sends 22-3.
    /// </summary>
    public int flag;//确认框类型 =1/2
    private int color;//区分颜色
    /// <summary>
    /// rank[j] == j marks aster slot j as matching a star slot; Php_22_1 resets every entry to -1
    /// before recomputing.
    /// </summary>
    public int[] rank = new int[5];//记录星宿功能中星宿星魂是否相同

    /// <summary>
    /// Star cost shown for round 0, 1 and 2; any other round shows the last entry.
    /// </summary>
    public int[] rewardstars = new int[]{ 20, 30, 40, 40 };
    /// <summary>
    /// Icons created by rewardItemInit; clear() destroys them before each SetReward rebuild.
    /// </summary>
    public List<C_CommonIcon> rewardList = new List<C_CommonIcon>();

	public int m;//记录选择了那一个星魂

    /// <summary>
    /// Per star slot, true when the slot is lit (the second field of its stardata entry is
    /// nonzero); the matching pass skips lit slots.
    /// </summary>
    public bool[] isshine = new bool[4];

    /// <summary>
    /// Star total that fills the progress bar in Php_22_1.
    /// </summary>
    public float maxStar = 146f;

    private int icontype;//记录物品种类
    private int Iconcategory;
    /// <summary>
    /// Column counter for rewardItemInit, reset to 0 by SetReward.
    /// </summary>
    public int x;

    /// <summary>
    /// Per reward slot id string for on_click lookups; for item type 7 it holds combine_id instead
    /// of the reward id.
    /// </summary>
    private string[] id = new string[10];//记录物品id

    #region 奖励颜色等级
    private static Dictionary<string, int> gr;
    private static Dictionary<string, int> gs;
    private static Dictionary<string, int> gt;
    #endregion

    /// <summary>
    /// Handlers are bound by method-name strings, so renaming a handler method requires changing
    /// its string here. Event subscription happens before the 22-1 request so that its reply has a
    /// listener.
    /// </summary>
    public void init() {
        status = new List<int>();
        rewardList = new List<C_CommonIcon>();

        Viewer.InstructionBtn.onClick.Add(new EventDelegate(this,"on_InstructionBtn_click",new EventData(this, null)));

        Viewer.HideBtn.onClick.Add(new EventDelegate(this,"on_HideBtn_click",new EventData(this, null))); 

        Viewer.RewardBtn.onClick.Add(new EventDelegate(this,"on_RewardBtn_click",new EventData(this, null)));

        Viewer.FreshBtn.onClick.Add(new EventDelegate(this,"on_FreshBtn_click",new EventData(this, null)));

        Viewer.CloseRewardBtn.onClick.Add(new EventDelegate(this,"on_CloseRewardBtn_click",new EventData(this, null)));

        Viewer.acceptBtn.onClick.Add(new EventDelegate(this,"on_acceptBtn_click",new EventData(this, null)));

        Viewer.rewardrefreshBtn.onClick.Add(new EventDelegate(this, "on_rewardrefreshBtn_click", new EventData(this, null)));

        Viewer.promoteBtn.onClick.Add(new EventDelegate(this,"on_promoteBtn_click",new EventData(this, null)));

        Viewer.closeBtn.onClick.Add(new EventDelegate(this,"on_closeBtn_click",new EventData(this, null)));

        Viewer.tankuang1btn.onClick.Add(new EventDelegate(this,"on_tankuang1btn_click",new EventData(this, null)));

        Viewer.tankuang2btn.onClick.Add(new EventDelegate(this,"on_tankuang2btn_click",new EventData(this, null)));

        Viewer.tankuang3btn.onClick.Add(new EventDelegate(this, "on_tankuang3btn_click", new EventData(this, null)));

        Viewer.tankuang4btn.onClick.Add(new EventDelegate(this, "on_tankuang4btn_click", new EventData(this, null)));

        Viewer.tankuang4certain.onClick.Add(new EventDelegate(this,"on_tankuang4certain_click",new EventData(this, null)));

        Viewer.tankuang4cancel.onClick.Add(new EventDelegate(this,"on_tankuang4cancel_click",new EventData(this, null)));

        Viewer.close_body_btn.onClick.Add(new EventDelegate(this,"close_body_btn",new EventData(this, null)));

        Viewer.accept.onClick.Add(new EventDelegate(this,"on_accept_click",new EventData(this, null)));

        Viewer.tankuang5certain.onClick.Add(new EventDelegate(this,"on_tankuang5certain_click",new EventData(this, null)));

        Viewer.tankuang5cancel.onClick.Add(new EventDelegate(this,"on_tankuang5cancel_click",new EventData(this, null)));

        Viewer.tankuang5close.onClick.Add(new EventDelegate(this, "on_tankuang5close_click", new EventData(this, null)));

        // Each of the ten reward icons passes its slot index as event data, and on_click uses that
        // index into iconType, id and Info.
        for (int i = 0; i < 10; i++) {
            Viewer.IconBtn[i].onClick.Add(new EventDelegate(this,"on_click",new EventData(this,null,i)));
        }

        // Each aster button passes its slot index, which on_click_asterBtn stores in m.
        for (int j = 0; j < 5; j++)
        {
            Viewer.asterBtn[j].onClick.Add(new EventDelegate(this,"on_click_asterBtn", new EventData(this, null, j)));
        }


        setUserInfo();

        //注册事件
        EventCenter.instance().asyn_add(this, "Php_22_1");
        EventCenter.instance().asyn_add(this, "Php_22_2");
        EventCenter.instance().asyn_add(this, "Php_22_3");
        EventCenter.instance().asyn_add(this, "Php_22_4");
        EventCenter.instance().asyn_add(this, "Php_22_5");

        // Requests the initial state; the reply is handled by Php_22_1.
        initAsTrology();
    }

    /// <summary>
    /// Pairs with init by removing the same five event registrations.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_22_1");
        EventCenter.instance().remove(this, "Php_22_2");
        EventCenter.instance().remove(this, "Php_22_3");
        EventCenter.instance().remove(this, "Php_22_4");
        EventCenter.instance().remove(this, "Php_22_5");
    }
	//读取用户基本信息
    public void setUserInfo() {
        // Copies copper, gold and strength from the shared user info into the header labels;
        // Php_22_1 calls this again after each reply.
        JSONNode info = _root.UserInfo;
        Viewer.Copper.text = info["copper"];
        Viewer.Gold.text = info["gold"];
        Viewer.Power.text = info["strength"];
    }

    //点击角色显示详细属性
    public void on_click(EventData e) {
        // Slot index from the IconBtn binding in init; this local shadows the id field, so the id
        // array is reached through this.id.
        int id = (int)e.Data;
        // Types 8 and 4 both open hero details from the slot's id; for type 8, SetReward stored
        // the item's combine_id there.
        if(iconType[id]==8)
        {
            C_HeroInfo mHeroInfo = new C_HeroInfo();
            _root.MVCManagerInc.add_control("C_HeroInfo",mHeroInfo);
            Hero mInfo = _root.heroService.LoadSampleById(this.id[id]);
            mHeroInfo.Modeler.SetInfo(mInfo,3);
        }
        else if (iconType[id] == 4)
        {
            C_HeroInfo mHeroInfo = new C_HeroInfo();
            _root.MVCManagerInc.add_control("C_HeroInfo", mHeroInfo);
            Hero mInfo = _root.heroService.LoadSampleById(this.id[id]);
            mHeroInfo.Modeler.SetInfo(mInfo, 3);
        }
        else if (iconType[id] == 6)
        {
            // Equipment with a positive suit id gets the suit panel and other equipment the plain
            // one, both registered under the same control name.
            Goods mInfo = _root.BagDataInc.LoadSampleById(this.id[id]);
            if (0 < mInfo.getSuit_id())
            {
                C_SuitEquipInfo mEquipInfo = new C_SuitEquipInfo();
                _root.MVCManagerInc.add_control("C_EquipInfo", mEquipInfo);
                mEquipInfo.Modeler.SetInfo(mInfo, 6);
            }
            else
            {
                C_EquipInfo mEquipInfo = new C_EquipInfo();
                _root.MVCManagerInc.add_control("C_EquipInfo", mEquipInfo);
                mEquipInfo.Modeler.SetInfo(mInfo, 6);
            }
        }
        else if (iconType[id] == 7)
        {
            Goods mInfo = _root.BagDataInc.LoadSampleById(this.id[id]);
            C_TreasureInfo mEquipInfo = new C_TreasureInfo();
            _root.MVCManagerInc.add_control("C_TreasureInfo", mEquipInfo);
            mEquipInfo.Modeler.SetInfo(mInfo, 5);
        } 
        else if (iconType[id] == 3)
        {
            C_PropItemTips mItemTips = new C_PropItemTips();
            _root.MVCManagerInc.add_control("C_PropItemTips",mItemTips);
            mItemTips.Modeler.setInfo(Info[id]);
        }
        else if (iconType[id] == 9)
        {
            C_PropItemTips mItemTips = new C_PropItemTips();
            _root.MVCManagerInc.add_control("C_PropItemTips", mItemTips);
            mItemTips.Modeler.setInfo(Info[id]);
        }
        else if (iconType[id] == 10)
        {
            C_PropItemTips mItemTips = new C_PropItemTips();
            _root.MVCManagerInc.add_control("C_PropItemTips", mItemTips);
            mItemTips.Modeler.setInfo(Info[id]);
        }
    }

    //确认信息详细
    public void on_confirmBtn_click(EventData e) {
        Viewer.windowInfo.active = false;
    }

    //关闭信息
    public void on_closeBtn_click(EventData e) {
        Viewer.windowInfo.active = false;
    }

    //关闭提示框
    public void on_tankuang1btn_click(EventData e) {
        Viewer.tankuang1.active = false;
    }

    public void on_tankuang2btn_click(EventData e)
    {
        Viewer.tankuang2.active = false;
    }

    public void on_tankuang3btn_click(EventData e)
    {
        Viewer.tankuang3.active = false;
    }

    public void on_tankuang4btn_click(EventData e)
    {
        Viewer.tankuang4.active = false;
    }

    public void on_tankuang4certain_click(EventData e)
    {
        //刷新
        JSONNode json = new JSONClass();
        json["code"] = "22-5";
        json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(json, true);

        Viewer.tankuang4.active = false;
    }

    public void on_tankuang4cancel_click(EventData e)
    {
        Viewer.tankuang4.active = false;
    }

    public void on_tankuang5certain_click(EventData e)
    {
        // Any flag value other than 1 or 2 closes the box without sending anything.
        if (flag == 1)
        {
            aster(m);
        }
        else if (flag == 2)
        {
            //刷新
            JSONNode json = new JSONClass();
            json["code"] = "22-3";
            json["data"] = string.Empty;
            _root.NetProxyInc.send_to_socket_php(json, true);
        }
        

        Viewer.tankuang5.active = false;
    }

    public void on_tankuang5cancel_click(EventData e)
    {
        Viewer.tankuang5.active = false;
    }

    public void on_tankuang5close_click(EventData e)
    {
        Viewer.tankuang5.active = false;
    }

	//领取星宿奖励按钮发送发送协议22-4
	public void on_acceptBtn_click(EventData e) {		
        // SetReward sets reward_num only when a reward entry is claimable (state 2), so the claim
        // panel opens only then; otherwise windowInfo is shown.
        if (reward_num)
        {
            Viewer.body.SetActive(true);
            Viewer.windowInfo.SetActive(false);
        }
        else {
            Viewer.windowInfo.SetActive(true);
            Viewer.body.SetActive(false);
        }
	}

	//刷新消耗点券奖励
    public void on_rewardrefreshBtn_click(EventData e)
    {
        // A negative count matches neither branch and shows nothing.
        if (remainfeashnum==0)
        {
            Viewer.tankuang3.SetActive(true);
        }
        else if (remainfeashnum>0)
        {
            Viewer.tankuang4.SetActive(true);
        }
    }

    //提升等级
    public void on_promoteBtn_click(EventData e)
    {
    }
    
    //星魂点击事件
	public void on_click_asterBtn(EventData e) {
        // Only the iteration equal to the clicked index acts, so this loop amounts to using e.Data
        // directly as m.
        for (int i = 0; i < 5; i++) {
            if (i == (int)e.Data) {
                m = i;
                // At 16 asters, only the notice is shown.
                if (num == 16)
                {
                    Viewer.tankuang1.active = true;
                }
                else {
                    Viewer.tankuang1.active = false;
                    // When some pair matches, a click on a matching aster is sent at once and a
                    // click on any other aster asks for confirmation first; with no match
                    // anywhere, the click is sent directly.
                    if (statue)
                    {
                        if (m == rank[m])
                        {
                            aster(m);
                        }
                        else
                        {
                            Viewer.tankuang5.SetActive(true);
                            Viewer.tankuang5label.text = _root.getLanguageByCode(10049);
                            flag = 1;
                        }

                    }
                    else
                    {
                        Viewer.tankuang5.SetActive(false);
                        aster(m);
                    }
                }
            }
        }
	}

	//发送22-2协议函数
	public void aster(int i) {
        // Sends the aster id held for slot i, as a string under data.id; the reply is handled by
        // Php_22_2.
        JSONNode json = new JSONClass();
        json["code"] = "22-2";
        json["data"] = new JSONClass();
        json["data"]["id"] = aster_id[i].ToString();
        _root.NetProxyInc.send_to_socket_php(json, true);
	}

	//22号协议请求星宿界面基本信息
	public void initAsTrology() {
        JSONNode json = new JSONClass();
        json["code"] = "22-1";
        json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(json, true);
	}

	//说明按钮
	public void on_InstructionBtn_click(EventData e) {
		Viewer.InstructionPanel.active = true;
	}

	//关闭说明
	public void on_HideBtn_click(EventData e) {
		Viewer.InstructionPanel.active = false;
	}

	//关闭领取奖励窗口
	public void close_body_btn(EventData e) {
		Viewer.body.SetActive(false);
	}

	//星宿领取奖励物品
	public void on_accept_click(EventData e) {
        // Only a result of 0 sends 22-4 and closes the panel; results 1 to 4 show a tip from the
        // language table and stop, and any other value does nothing.
        int flags = 0;
        flags = _root.BagDataInc.checkBagFull();//返回值 无空间0，装备2、宝物3、道具4
        if (flags == 1)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10019));
        }
        else if (flags == 2)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10020));
        }
        else if (flags == 3)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10021));
        }
        else if (flags == 4)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10022));
        }
        else if (flags == 0)
        {
            JSONNode json = new JSONClass();
            json["code"] = "22-4";
            json["data"] = string.Empty;
            _root.NetProxyInc.send_to_socket_php(json, true);
            Viewer.body.SetActive(false);
        }	
	}

    public void on_FreshBtn_click(EventData e) {
        // Uses the same gating as an aster click: a notice at 16 asters, a confirmation (flag 2)
        // while a match exists, and otherwise 22-3 is sent at once.
        if (num == 16)
        {
            Viewer.tankuang2.active = true;
        }
        else {
            Viewer.tankuang2.active = false;
            if (statue)
            {
                Viewer.tankuang5.SetActive(true);
                Viewer.tankuang5label.text = _root.getLanguageByCode(10050);
                flag = 2;
            }
            else
            {
                Viewer.tankuang5.SetActive(false);
                JSONNode json = new JSONClass();
                json["code"] = "22-3";
                json["data"] = string.Empty;
                _root.NetProxyInc.send_to_socket_php(json, true);
            }
        }
    }

	//显示奖励界面
    public void on_RewardBtn_click(EventData e) {
        // Level is re-read from user info on every open; below 50 the promote block shows, and
        // from 50 up the refresh block shows.
        level = _root.UserInfo["level"].AsInt;
        if (level < 50)
        {
            Viewer.refreshObj.active = false;
            Viewer.promoteObj.active = true;
        }
        else{
            Viewer.refreshObj.active = true;
            Viewer.promoteObj.active = false;
        }
		Viewer.RewardPanel.active = true;
	}

	//关闭星宿奖励
	public void on_CloseRewardBtn_click(EventData e) {
		Viewer.RewardPanel.active = false;
	}

	 //星宿协议回调22_1
    public void Php_22_1(EventData e){

        // Clears every highlight and match mark first, because the matching pass at the end only
        // ever sets them.
        for (int i = 0; i < 5; i++)
        {
                Viewer.tween[i].gameObject.SetActive(false);
                rank[i] = -1;
        }
        for (int i = 0; i < 4; i++)
        {
            Viewer.tween2[i].gameObject.SetActive(false);    
        }
        statue = false;
        // Php_22_2 to Php_22_5 also end here with their own reply, so each of those replies must
        // carry these content fields.
        JSONArray stardata = (e.Data as JSONNode)["content"]["stardata"].AsArray;
        JSONArray Asterdata = (e.Data as JSONNode)["content"]["asterdata"].AsArray;
        JSONNode rewarddata = (e.Data as JSONNode)["content"]["rewarddata"];
        int refreshasters = (e.Data as JSONNode)["content"]["refreshasters"].AsInt;

        num = (e.Data as JSONNode)["content"]["asters"].AsInt;
        Curstars = (e.Data as JSONNode)["content"]["stars"].AsInt;
        Viewer.curStars.text = _root.getLanguageByCode(10051) + Curstars;
        Viewer.RefreshFee.text = (string)(e.Data as JSONNode)["content"]["refreshrewardgolds"] + string.Empty;
        Viewer.RefreshAstroFee.text = (string)(e.Data as JSONNode)["content"]["refreshastergolds"] + string.Empty;

        // A count of 0 appends 1 to the text and a positive count appends 0; a negative count
        // leaves the label unchanged.
        if (refreshasters == 0)
        {
            Viewer.Free_refresh.text = _root.getLanguageByCode(10052)+1;
        }
        else if (refreshasters > 0) {
            Viewer.Free_refresh.text = _root.getLanguageByCode(10052) + 0;
        }
        Viewer.AstrologyNum.text =_root.getLanguageByCode(10053) + (string)(e.Data as JSONNode)["content"]["asters"]+"/"+16;
        Viewer.stars.text =_root.getLanguageByCode(10051) + Curstars;
        remainfeashnum = (e.Data as JSONNode)["content"]["remainrewardnums"].AsInt;

        Viewer.remainNum.text =_root.getLanguageByCode(10054) + (string)(e.Data as JSONNode)["content"]["remainrewardnums"];
        // Shows the count held in the first bag entry for item 60013, or 0 when there is none.
        List<Goods> goods = _root.BagDataInc.getGoodsByItemId(60013);
        if (goods.Count == 0)
        {
            Viewer.label.text = "0";
        }
        else
        {
            Viewer.label.text = goods[0].getCount().ToString();
        }
        round = (e.Data as JSONNode)["content"]["rounds"].AsInt;
        // Example: rounds 1 shows 30, and rounds 5 falls to the last case and shows 40.
        if (round == 0)
        {
            Viewer.RewardStars.text = rewardstars[0] + string.Empty;
        }
        else if (round == 1) {
            Viewer.RewardStars.text = rewardstars[1] + string.Empty;
        }
        else if (round == 2) {
            Viewer.RewardStars.text = rewardstars[2] + string.Empty;
        }
        else {
            Viewer.RewardStars.text = rewardstars[3] + string.Empty;
        }

        // The bar offset is -495 + 480 * stars / 146; for example, 73 stars gives -495 + 240 =
        // -255, 0 stars gives -495 and 146 stars gives -15.
        Viewer.Bar.clipOffset = new Vector2(-495f + 480f * ((float)Curstars / maxStar), 0f);
        // These must run before the matching loop, which reads the sprite names and isshine they
        // set; SetReward also uses the Curstars value set above.
        SetstarMap(stardata);
        SetasterMap(Asterdata);
        // rewarddata is a JSONNode, converted to string by SimpleJSON's implicit conversion to
        // match SetReward's parameter.
        SetReward(rewarddata);
        setUserInfo();


        // Each unlit star slot is compared with all five asters by sprite name. Example: if star
        // slot 2 is unlit and aster 4 shares its sprite, tween2[2] and tween[4] show, statue
        // becomes true and rank[4] = 4.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if(Viewer.starMap[i].spriteName == Viewer.asterMap[j].spriteName && !isshine[i])
                {
                    Viewer.tween2[i].gameObject.SetActive(true);
                    Viewer.tween[j].gameObject.SetActive(true);
                    statue = true;
                    rank[j] = j;
                }
            }
        }

    }


    /// <summary>
    /// The aster selection reply carries the full screen state, so it is simply redrawn.
    /// </summary>
    public void Php_22_2(EventData e){
        Php_22_1(e);
    }

	//根据记录对4个conn进行映射然后根据条件进行设值
    public void SetstarMap(JSONArray stardata) {
        // Each entry is a pair: element 0 is an sg_aster id whose icon goes to the next star slot,
        // and element 1 is nonzero when that slot is lit.
        int i = 0;
        foreach (JSONArray temp in stardata) {
            JSONNode id = temp[0];
            string sqlstr = "SELECT * FROM sg_aster WHERE id IN (" + id.AsInt + ") ";
            SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sqlstr);

            // If several rows come back, the last icon wins; with no rows, the sprite keeps its
            // previous name.
            while(query.Step()){
                Viewer.starMap[i].spriteName = query.GetString("icon");
            }
            query.Release();

            id = temp[1];
            // Unlit slots are tinted (0,0,1) and become candidates for matching; lit slots are
            // shown white.
            if (id.AsInt == 0)
            {
                Viewer.starMap[i].color = new Color(0f,0f,1f);
                isshine[i] = false;
            }
            else {
                Viewer.starMap[i].color = new Color(1f, 1f, 1f);
                isshine[i] = true;
            }
            i++;
        }
    }

    //点击转星宿后刷新用户信息和星宿图标转动
    public void Php_22_3(EventData e) {

        // The purse and any returned items are applied before the shared redraw, so the header and
        // the bag count read current values.
        JSONNode RewardData = (e.Data as JSONNode)["content"];
        _root.RefreshPurse(RewardData["purse"]);

        JSONArray item_list = RewardData["itemlist"].AsArray;
        // AsArray yields null when itemlist is absent or not an array, and the bag update is then
        // skipped.
        if (item_list != null)
        {
            _root.BagDataInc.analyseArrayDatas(item_list, false);
        }
        Php_22_1(e);
    }

    //点击领取奖励
    public void Php_22_4(EventData e) {
        // The reward data is built from content.rewards, and then the screen redraws from the same
        // reply.
        JSONNode rewardData = (e.Data as JSONNode)["content"]["rewards"];
        RewardData mRewardData = new RewardData();
        mRewardData.init(_root, rewardData);
        Php_22_1(e);
    }

    //星宿协议回调22_5重置星宿星魂可运转
    public void Php_22_5(EventData e) {

        // Only the purse is applied here before the redraw.
        JSONNode RewardData = (e.Data as JSONNode)["content"]["purse"];
        _root.RefreshPurse(RewardData);
        Php_22_1(e);
    }

	//根据记录对5个conn进行映射然后根据条件进行设值
    public void SetasterMap(JSONArray Asterdata) {
        // Each entry is a bare aster id, stored in aster_id[i] for aster(i), and its sg_aster icon
        // goes to aster slot i.
        int i = 0;
        foreach (JSONNode temp in Asterdata)
        {
            aster_id[i] = temp.AsInt;
            string sqlstr = "SELECT * FROM sg_aster WHERE id IN (" + aster_id[i] + ") ";
            SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sqlstr);

            while (query.Step())
            {
                Viewer.asterMap[i].spriteName = query.GetString("icon");
            }
            query.Release();
            i++;
        }
    }

	//设置奖励
    public void SetReward(string rewarddata) {


        // Destroys the claimable icons from the previous redraw and restarts their column counter.
        clear();
        x = 0;
        bool reward = false;
        // Entries are comma-separated, and each is split by pipes into kind|id|count|state.
        // Example: "1|0|500|1" takes the kind-1 branch for id 0, shows 500 after the name and,
        // with state 1, re-shows the slot's recive marker.
        string[] temp = rewarddata.Split(","[0]);
        if (temp == null)
            return;
		int j = temp.Length;
        for (int i = 0; i < 10; i++)
        {
            Viewer.shineKuang[i].gameObject.SetActive(false);
        };
        // Lights the first getShineCount(Curstars) frames; for example, 72 stars lights frames 0
        // to 4.
        for (int i = 0; i < getShineCount(Curstars); i++)
        {
            Viewer.shineKuang[i].gameObject.SetActive(true);
        };
        for (int n = 0; n < j; n++)
        {
            // k must be set before setUIInfo, which writes slot k.
            k = n;
		    SQLiteQuery query=null;
            string[] str = temp[k].Split("|"[0]);
            // Raw id for on_click; kind 3 with item type 7 overwrites it with combine_id.
            id[k] = str[1];
            int rid;
            int.TryParse(str[1], out rid);
            switch (str[0])
            {
                // Kind 1 maps the id to a fixed sprite and language label; ids not listed leave
                // the slot as it was.
                case "1":
                    if(str[1]=="0")
                        setUIInfo(1, "yinbi_xiao", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10014), str[2]);
                    if(str[1]=="1")
                        setUIInfo(1, "jinbi_xiao", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10015), str[2]);
                    if(str[1]=="3")
                        setUIInfo(1, "jianghun", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10017), str[2]);
                    if(str[1]=="4")
                        setUIInfo(1, "soul_jade", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10018), str[2]);
                    if(str[1]=="5")
                        setUIInfo(1, "tili_zhong", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10055), str[2]);
                    if(str[1]=="6")
                        setUIInfo(1, "naili_zhong", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10056), str[2]);
                    if(str[1]=="7")
                        setUIInfo(1, "shengwang", ColorBgUtil.BgColorPic_Resource, 5, _root.getLanguageByCode(10041), str[2]);
                    if(str[1]=="9")
                        setUIInfo(1, "vipicon", ColorBgUtil.BgColorPic_Resource, 5, string.Empty,string.Empty);
                    break;
                case "3":
                    // Kind 3 looks up the item and maps its type to a display type: 7→8, 1→6,
                    // 11→7, 5→9, 12→10, and anything else to 3. A missing item leaves the slot
                    // unchanged.
                    iconInfo = _root.BagDataInc.getItemInfoById(str[1]);
                    if (iconInfo != null)
                    {
                        int type = iconInfo["type"].AsInt;
                        if (type == 7)
                        {
                            id[k] = iconInfo["combine_id"].Value;
                            icontype = 8;
                        }
                        else if (type == 1) {
                            icontype = 6;
                        }
                        else if (type == 11) {
                            icontype = 7;
                        }
                        else if (type == 5) {
                            icontype = 9;
                        }
                        else if (type == 12)
                        {
                            icontype = 10;
                        }
                        else { icontype = 3;}
                        int stars = iconInfo["stars"].AsInt;
                        color = iconInfo["color"].AsInt;
                        string icon = ColorBgUtil.getBgColor1ByIndex(color);
                        int num = iconInfo["category"].AsInt;
                        // The item's category becomes setUIInfo's category, which decides the
                        // atlas for type 9, and its color becomes bgColor, so the name is coloured
                        // by colour index.
                        setUIInfo(icontype, iconInfo["icon1"], icon, stars, iconInfo["name"], str[2], iconInfo, num,color);
                    }
                    break;
                case "4":
                    // Kinds 4 and 5 read hero and pet rows from the local database by numeric id;
                    // rid is 0 when the id does not parse.
                    string record2 = "SELECT * FROM sg_hero WHERE id = " + rid;
                    query = new SQLiteQuery(_root.ConnDBInc.DB, record2);
                    if (query.Step())
                    {
                        iconInfo = query.GetOneData();
                        int stars = iconInfo["stars"].AsInt;
                        color = iconInfo["color"].AsInt;
                        string icon = ColorBgUtil.getBgColor1ByIndex(color);
                        setUIInfo(4,iconInfo["headpic"],icon,stars,iconInfo["name"],str[2],iconInfo,color);
                    }
                    break;
                case "5":
                    string record3 = "SELECT * FROM sg_pet WHERE id = " + rid;
                    query = new SQLiteQuery(_root.ConnDBInc.DB, record3);
                    if (query.Step())
                    {
                        iconInfo = query.GetOneData();
                        int stars = iconInfo["stars"].AsInt;
                        color = iconInfo["color"].AsInt;
                        string icon = ColorBgUtil.getBgColor1ByIndex(color);
                        setUIInfo(5, iconInfo["icon1"], icon, stars, iconInfo["name"], str[2], iconInfo,color);
                    }
                    break;
            }

            // The state is applied after setUIInfo, which hides recive[k], so state 1 must re-show
            // it here and hide the slot's shine frame; state 2 adds a claimable icon.
            switch (str[3])
            {
                case "0":
                    break;
                case "1":
                    Viewer.recive[k].active = true;
                    Viewer.shineKuang[k].gameObject.SetActive(false);
                    break;
                case "2":
                    reward = true;
                    rewardItemInit(temp[k]);
                    break;
            }
            // Only kinds 4 and 5 open a query, which is released once per entry.
            if(query!=null)
                query.Release();
        }
        // Set only after the loop, so it reflects whether any entry had state 2.
        reward_num = reward;
    }

    public void rewardItemInit(string Temp) {
        // Spawns a copy of the template under the scroll view; column x places it at -180 + 110 *
        // x, so the third icon (x = 2) sits at 40.
        Transform Item = GameObject.Instantiate(Viewer.Item) as Transform;
        Transform Parent = Viewer.ScrollView.transform;
        Item.parent = Parent;
        Item.localPosition = new Vector3(-180 + 110 * x, -50f, 0f);//前两个参数跟低格子间距有关系
        Item.localScale = Vector3.one;
        C_CommonIcon mCommonIcon = new C_CommonIcon();
        mCommonIcon.Build(Item.gameObject, this.transform);
        // The icon receives the raw kind|id|count|state entry string.
        mCommonIcon.Modeler.setRewardInfo(Temp);
        x++;
        // Kept so that clear() can destroy it on the next SetReward.
        rewardList.Add(mCommonIcon);      
    }
    public void clear(){
         for (int i = 0; i < rewardList.Count; i++)
        {
            C_CommonIcon mCommon = rewardList[i];
            mCommon.Destroy();

        }
        rewardList.Clear();
    }

    /// <summary>
    /// Writes slot k's icon, background, name and amount, and records its type and row. Atlas
    /// choice: types 4 and 8 use Atlas[1], type 6 uses Atlas[2], type 9 uses Atlas[2] when category
    /// is 0 and Atlas[0] when it is positive, type 10 uses Atlas[3], and other types use Atlas[0].
    /// </summary>
    private void setUIInfo(int type,string icon,string iconbg,int stars,string name,string count,JSONNode mInfo=null,int category=0,int bgColor=0)
    {
		Viewer.reward_stars[k].gameObject.SetActive(false);
        this.iconType[k] = type;
        icontype = type;
        Iconcategory = category;
        if (icontype == 4)
        {
            Viewer.Map[k].atlas = Viewer.Atlas[1];
        }
        else if (icontype == 8)
        {
            Viewer.Map[k].atlas = Viewer.Atlas[1];
        }
        else if (icontype == 6)
        {
            Viewer.Map[k].atlas = Viewer.Atlas[2];
        }
        else if (icontype == 9) {
            if (category == 0) {
                Viewer.Map[k].atlas = Viewer.Atlas[2];
            }
            else if(category>0)
            {
                Viewer.Map[k].atlas = Viewer.Atlas[0];
            };
        }
        else if (icontype == 10)
        {
            Viewer.Map[k].atlas = Viewer.Atlas[3];
        }
        else
        {
            Viewer.Map[k].atlas = Viewer.Atlas[0];
        }
        Viewer.Bg[k].spriteName = iconbg;
        Viewer.Map[k].spriteName = icon;
        // Type 1 appends the amount to the name and hides the stars label; other types show the
        // amount in the stars label.
        if (icontype == 1)
        {
			Viewer.reward_stars[k].gameObject.SetActive(false);
            // A bgColor of 0 colours the name by star count; otherwise the colour index decides
            // it.
            if (bgColor == 0)
            {

                Viewer.reward_name[k].text = _root.getTextColorByStars(stars) + name + count;
            }
            else {
                Viewer.reward_name[k].text = ColorBgUtil.getNameColorBgIndex(bgColor) + name + count;
            }

        }
        else
        {

			Viewer.reward_stars[k].gameObject.SetActive(true);
            if (bgColor == 0)
            {
                Viewer.reward_name[k].text = _root.getTextColorByStars(stars) + name;
            }
            else {
                Viewer.reward_name[k].text = ColorBgUtil.getNameColorBgIndex(bgColor) + name;
            }
            Viewer.reward_stars[k].text = count + string.Empty;

        }
        // Hidden here; SetReward re-shows it afterwards for state-1 entries.
        Viewer.recive[k].active = false;
        Info[k] = mInfo;
    }

    /// <summary>
    /// Maps a star total to the number of lit reward frames (0 to 10), using thresholds 15, 30, 40,
    /// 50, 65, 80, 90, 100, 115 and 130; for example, 100 returns 8 and 14 returns 0.
    /// </summary>
    private int getShineCount(int i)
    {
        if (i >= 130) return 10;
        else if (i >= 115) return 9;
        else if (i >= 100) return 8;
        else if (i >= 90) return 7;
        else if (i >= 80) return 6;
        else if (i >= 65) return 5;
        else if (i >= 50) return 4;
        else if (i >= 40) return 3;
        else if (i >= 30) return 2;
        else if (i >= 15) return 1;
        return 0;
    }


}
