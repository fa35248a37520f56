/*
 * Drives the guild team-copy screen: it requests the copy list from the server, builds one list
 * item per copy, and shows the remaining fight and assist counts. init registers for three server
 * replies, fills the header from cached guild data and sends request 43-1. The 43-1 reply builds
 * the list, starts a slide-in animation and caches the counts in otherData. That cache gates
 * buying extra fights (43-13). Opening a copy sends 43-2 after storing the chosen node in
 * selectNode, which the 43-2 reply passes on to the copy-point panel.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class M_GuildCopy : ModelBase
{

	public C_GuildCopy Controler;
	public V_GuildCopy Viewer;

    /// <summary>
    /// Items in creation order; in a 43-1 reply, when the next locked copy has config data, index 0
    /// is its placeholder item.
    /// </summary>
    private List<C_GuildCopyItem> itemList;
    /// <summary>
    /// The "teamcopy" block of the latest 43-1 or 43-13 reply, holding the remaining and maximum
    /// fight and help counts; it is null until one of those replies arrives.
    /// </summary>
    private SimpleJSON.JSONNode otherData;
    private SimpleJSON.JSONArray teamcopylist;//团队副本列表
    /// <summary>
    /// Set by OnCopyPointOpen before 43-2 is sent, so the 43-2 reply can hand the matching node to
    /// the copy-point panel.
    /// </summary>
    private SimpleJSON.JSONNode selectNode=null;//攻打的团队副本节点

    /// <summary>
    /// Index of the next item to name or reuse while building; after a build it equals the number
    /// of items placed, which bounds palyAnimation.
    /// </summary>
    private int itemNum;

    public void init()
	{
        // The handlers further down carry these event names, so each server reply is routed to the
        // method of the same name; Destroy removes the same three.
        EventCenter.instance().asyn_add(this, "Php_43_1");
        EventCenter.instance().asyn_add(this, "Php_43_13");
        EventCenter.instance().asyn_add(this, "Php_43_2");

        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this,"on_return_click", new EventData(this, null)));

        Viewer.AddFightTimesBtn.onClick.Add(new EventDelegate(this, "on_addtimes_click", new EventData(this, null)));

        itemList = new List<C_GuildCopyItem>();

        initData();
        sendCode();
        M_GuildMain modelScript = _root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain;
        // The argument is passed through to the guild main model as it stands.
        modelScript.refrashGuildStatus(7);
	}

    private void on_return_click()
    {
        // The guild main control is added before this one is removed, so one of the two screens is
        // always registered.
        _root.MVCManagerInc.add_control("C_GuildMain",null);
        _root.MVCManagerInc.del_control("C_GuildCopy");
        
    }
    private void on_addtimes_click(EventData e) {
        // The dialog is parented to the NGUI root rather than this view, so it draws above the
        // whole screen.
        Transform clone = Instantiate(Viewer.TipsPanel) as Transform;
        clone.parent = SceneConfig.instance().NGUIRoot;
        clone.localScale = new Vector3(1, 1, 1);
        clone.localPosition = new Vector3(0, 0, 0);
        TipPanel panel = clone.GetComponent<TipPanel>();
        panel.confirm = new TipPanel.ConfirmCallBack(on_Confirm_Click);
        panel.init(_root.getLanguageByCode(10059), string.Format("是否花费{0}钻石购买一次副本攻打次数？\n 您今日已经购买次数：{1}次\n\n 你是vip {2}的玩家，今日还可以购买{3}次", 25, 0, 0, 0));
        
    }

    private void on_Confirm_Click()
    {
        // Before any 43-1 or 43-13 reply has arrived, confirming does nothing.
        if (null!=otherData)
        {
            int remainfightnums = otherData["remainfightnums"].AsInt;
            // Buying is blocked while fights remain: with 2 left the tip is shown and no request
            // goes out; only at 0 or below is 43-13 sent.
            if (0<remainfightnums)
            {
                SceneConfig.instance().show_systemTips("当前剩余次数未用完，无法购买"); 
                return;  
            }
            //请求发送购买副本次数的协议
            sendCodeAddFightTimes();

        }
    }
    private void initnodelist() {
        int maxsize = itemList.Count;
        int nodesize = teamcopylist.Count;
        C_GuildCopyItem item;
        Transform trans;
        Transform parent = Viewer.Grid.transform;
        // Walks the server list from last to first, so the latest copy sits just after the
        // placeholder. Example: with 3 entries and only the placeholder built (maxsize 1), i runs
        // 3, 2, 1 and each pass creates a new item, named "1", "2" and "3".
        for (int i = nodesize ; 1 <= i; i--)
        {   
            // maxsize is read once before the loop, so items added in this loop never count toward
            // the reuse test.
            if (i < maxsize)
            {

                item = itemList[itemNum];
                item.Modeler.initData(teamcopylist[i-1], _root.GuildInfo["teaminfo"]["copylevel"].AsInt);
            }
            else
            {
            
                trans = Instantiate(Viewer.CopyItem) as Transform;
                trans.parent = parent;
                trans.localScale = Vector3.one;
                trans.gameObject.name = itemNum.ToString();
                item = new C_GuildCopyItem();
                item.Build(trans.gameObject, transform);
                item.Modeler.initData(teamcopylist[i-1], _root.GuildInfo["teaminfo"]["copylevel"].AsInt);
                itemList.Add(item);




            }
            // Counts every pass, whether the item was reused or created, so names and indexes keep
            // going up.
            itemNum++;

        }

    }
	
    private void Php_43_1(EventData _v)
    {    	

		Debug.Log (_v.Data);

        int Code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
        // Any code other than 0 leaves the screen unchanged.
        if (Code == 0)
        {

            SimpleJSON.JSONNode json = (_v.Data as SimpleJSON.JSONNode)["content"];
            teamcopylist = json["teamcopylist"].AsArray;

            // Used only when the server list is empty; otherwise the config row of the last entry
            // supplies next_teamcopy_id.
            string nextCopyId = "400102";
            if (0 < teamcopylist.Count)
            {
                SimpleJSON.JSONNode data = _root.getData("sg_teamcopy", teamcopylist[teamcopylist.Count-1]["teamcopy_id"]);
                nextCopyId=data["next_teamcopy_id"];
            }

        	
              
			// Numbering starts at 1 because the placeholder item takes index 0; if the next copy
			// has no config row, no placeholder is made and numbering starts at 0.
			itemNum = 1;

			SimpleJSON.JSONNode node= _root.getData ("sg_teamcopy", nextCopyId);
			if (null != node)
			{
			// Builds a fake server entry for the next, not yet reached copy, with zero counts and
			// passtime -1, so the item view can treat it like a real entry.
			SimpleJSON.JSONNode newCopy=new SimpleJSON.JSONClass();
			newCopy["id"]="0";
			newCopy["team_id"]="0";
			newCopy["user_id"]="0";
			newCopy["teamcopy_id"]=node["id"];
			newCopy["nums"]="0";
			newCopy["passtime"]="-1";
			newCopy["createtime"]="0";
			newCopy["teams"]="0";

			C_GuildCopyItem item;
			Transform trans;
			Transform parent = Viewer.Grid.transform;

			trans = Instantiate(Viewer.CopyItem) as Transform;
			trans.parent = parent;
			trans.localScale = Vector3.one;
			trans.gameObject.name = "0";
			item = new C_GuildCopyItem();
			item.Build(trans.gameObject, transform);
			item.Modeler.initData(newCopy, _root.GuildInfo["teaminfo"]["copylevel"].AsInt);
			itemList.Add(item);
			}
			else
			{
				itemNum = 0;
			}
			 

			initnodelist();

			Viewer.Grid.repositionNow = true;
			// Moves the grid to x = -640; palyAnimation then slides each item to x = 640.
			Viewer.Grid.transform.localPosition=new Vector3(-640,115,0f);

			// GuildCopyItem小动画
			Invoke ("palyAnimation", 0.5f);

			//解析副本剩余次数
			otherData = json["teamcopy"];
			// Shown as remaining/maximum, e.g. "2/5".
			Viewer.LeftTimes.text=string.Format("{0}/{1}",otherData["remainfightnums"].AsInt,otherData["maxfightnums"].AsInt);
			Viewer.AssistTimes.text=string.Format("{0}/{1}",otherData["remainhelpnums"].AsInt,otherData["maxhelpnums"].AsInt);

        }
    }

    private void Php_43_2(EventData _v)
    {
        Debug.Log(_v.Data);

        // While a captain or member panel is registered under this name, the reply is ignored. The
        // code field is not checked here.
        M_GuildCopyPoint captainScript = _root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain") as M_GuildCopyPoint;
        if (null == captainScript)
        {
            M_GuildCopyPoint modelScript = _root.MVCManagerInc.get_model("C_GuildCopyPoint") as M_GuildCopyPoint;
            if (null != modelScript)
            {
                // An already-open copy-point panel is refilled in place rather than built again.
                modelScript.initData((_v.Data as SimpleJSON.JSONNode)["content"], selectNode);
            }
            else
            {
                Transform clone = Instantiate(Viewer.CopyPoint) as Transform;
                clone.parent = Viewer.transform;
                clone.localPosition = Vector3.zero;
                clone.localScale = Vector3.one;
                C_GuildCopyPoint controler = new C_GuildCopyPoint();
                _root.MVCManagerInc.add_control("C_GuildCopyPoint", controler);
                controler.Build(clone.gameObject, transform);
                controler.Modeler.initData((_v.Data as SimpleJSON.JSONNode)["content"], selectNode);
            }
        }
    }

    private void Php_43_13(EventData _v) {
    	
		Debug.Log (_v.Data);
        int Code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
        if (Code == 0)
        {
            SimpleJSON.JSONNode json = (_v.Data as SimpleJSON.JSONNode)["content"];
            otherData = json["teamcopy"];
            Viewer.LeftTimes.text=string.Format("{0}/{1}",otherData["remainfightnums"].AsInt,otherData["maxfightnums"].AsInt);
            Viewer.AssistTimes.text=string.Format("{0}/{1}",otherData["remainhelpnums"].AsInt,otherData["maxhelpnums"].AsInt);
            //刷新属性
            _root.RefreshPurse(json["purse"]);
            Viewer.Coin.text = _root.UserInfo["copper"];
            Viewer.Gold.text = _root.UserInfo["gold"];

        }

    }

    //获取选中的团队副本对应的节点
    private SimpleJSON.JSONNode getSelectedNode(string teamcopy_id)
    {
        // Linear search by string equality; returns null when no entry matches, e.g. for the
        // placeholder copy, which is not in the server list. teamcopylist must come from a 43-1
        // reply first.
        foreach (SimpleJSON.JSONNode node in teamcopylist)
        {
            string id = node["teamcopy_id"];
            if (id.Equals(teamcopy_id))
            {
                return node;
            }
        }
        return null;
    }

    public void OnCopyPointOpen(string teamcopy_id)
    {
		//打开副本界面过去选中的解锁副本
		selectNode=getSelectedNode(teamcopy_id);

		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "43-2";
		node["data"] =new SimpleJSON.JSONClass();
		node["data"]["teamcopy_id"]=teamcopy_id;
		_root.NetProxyInc.send_to_socket_php(node, true);

        
		
    }

	/// <summary>
	/// The captain and member variants use the same prefab and register under the same control
	/// name; they differ only in the 2 or 1 passed to catationInitData.
	/// </summary>
	public void OnCopyPoint_CaptainOpen(int teamsNum,SimpleJSON.JSONNode data)
	{
		Transform clone = Instantiate(Viewer.CopyPoint_Captain) as Transform;
		clone.parent = Viewer.transform;
		clone.localPosition = Vector3.zero;
		clone.localScale = Vector3.one;            	
		C_GuildCopyPoint controler = new C_GuildCopyPoint();
		_root.MVCManagerInc.add_control("C_GuildCopyPoint_Captain", controler);
		controler.Build(clone.gameObject, transform);
		
		controler.Modeler.catationInitData(data, 2,teamsNum);
	}

	public void OnCopyPoint_MemberOpen(int teamsNum,SimpleJSON.JSONNode data)
	{
		Transform clone = Instantiate(Viewer.CopyPoint_Captain) as Transform;
		clone.parent = Viewer.transform;
		clone.localPosition = Vector3.zero;
		clone.localScale = Vector3.one;            	
		C_GuildCopyPoint controler = new C_GuildCopyPoint();
		_root.MVCManagerInc.add_control("C_GuildCopyPoint_Captain", controler);
		controler.Build(clone.gameObject, transform);
		
		controler.Modeler.catationInitData(data,1,teamsNum);
	}

    public void OnCheckDropOpen(string copyid)
    {
        Transform clone = Instantiate(Viewer.RewardWindow) as Transform;
        clone.parent = SceneConfig.instance().NGUIRoot;
        clone.localPosition = Vector3.zero;
        clone.localScale = Vector3.one;
        C_RewardWindow controler = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow",controler);
        controler.Build(clone.gameObject, transform);
        controler.Modeler.setTitle("胜利概率掉落");

        SimpleJSON.JSONNode data = _root.getData("sg_teamcopy",copyid);

        if (null != data)
        {
            string dropinfo = data["dropinfo"];

            StringBuilder rewardTmp = new StringBuilder(string.Empty);
            string[][] tmp = StringUtil.str2Array(dropinfo);

            // Each row's first field becomes an entry: ids 101 and 205 give "3|101|1,3|205|1,",
            // and the last comma is cut off before setInfo.
            foreach (string[] item in tmp)
            {
                rewardTmp.Append(string.Format("3|{0}|1,", int.Parse(item[0])));
            }
            string reward = rewardTmp.ToString();

            controler.Modeler.setInfo(reward.Substring(0, reward.Length - 1));
        }
    
    }
	
	// GuildCopyItem小动画
	private void palyAnimation()
	{
		
		// The first 8 items tween in over 0.15 s, each 0.1 s after the one before (item 3 starts
		// at 0.3 s); items from index 8 on jump straight to x = 640.
		for(int i=0;i<itemNum;i++)
		{
			if(i<8)
			{
				TweenPosition tween = TweenPosition.Begin (itemList[i].Viewer.gameObject,0.15f,new Vector3(640f,itemList[i].Viewer.transform.localPosition.y,0f));
				tween.delay=0.1f*i;
				tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1.333095f, 1.333095f), 
				                                          new Keyframe(0.7594285f, 1.01239f, 0.6407956f, 0.6407956f), 
				                                          new Keyframe(1f, 1f, -0.05150392f, -0.05150392f));
			}else{
				itemList[i].Viewer.transform.localPosition=new Vector3(640f,itemList[i].Viewer.transform.localPosition.y,0f);
			}
		}
	}

    public void initData()
    {
        Viewer.Coin.text = _root.UserInfo["copper"];
        Viewer.Gold.text = _root.UserInfo["gold"];
        Viewer.PersonalContribute.text = _root.GuildInfo["teammemberinfo"]["worth"];
        int level = _root.GuildInfo["teaminfo"]["copylevel"].AsInt;
        SimpleJSON.JSONNode node = _root.getData("sg_levelup", M_GuildMain.levelUpIds[4]);
        if (null != node)
        {
            // The cost column is chosen by the next level: at copy level 3 this reads "lv4" from
            // the sg_levelup row.
            Viewer.NextLevelNeed.text = node["lv" + (level + 1)];
        }
        Viewer.CopyLevel.text = string.Format("lv.{0}", level);
        Viewer.BulidExp.text = _root.GuildInfo["teaminfo"]["exp"];
    }
    public void sendCode()
    {
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        // The request carries an empty data object; the reply arrives as Php_43_1.
        node["code"] = "43-1";
        node["data"] = new SimpleJSON.JSONClass();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void sendCodeAddFightTimes()
    {

        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        // Its reply arrives as Php_43_13, which refreshes the counts and the purse.
        node["code"] = "43-13";
        node["data"] = new SimpleJSON.JSONClass();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void Destroy() 
	{

        // Removes the same three registrations that init added, so replies stop reaching this
        // model once it is destroyed.
        EventCenter.instance().remove(this, "Php_43_1");
        EventCenter.instance().remove(this, "Php_43_13");
        EventCenter.instance().remove(this, "Php_43_2");

        SceneConfig.instance().ReleaseTexture("GuildCopy");
	}
}
