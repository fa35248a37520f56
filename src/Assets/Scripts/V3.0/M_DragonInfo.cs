/*
 * Runs the detail panel for one airship target. setinfo stores the status, the caller's location,
 * the countdown and the tab, then starts a one-second timer and fills the panel through
 * SetwindowInfo. SetwindowInfo picks which action buttons show from the status and from whether
 * the target's location equals the caller's. It then calls setdata, which fills the labels, works
 * out income and builds helper head items through sethead. The button handlers send numeric-code
 * JSON requests built from flying_id and cur_location, and these fields are only set once setinfo
 * has run, so init must be called before anything else.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


public class M_DragonInfo : ModelBase {

    public V_DragonInfo Viewer;
    public C_DragonInfo Controler;
    JSONNode data;
    /// <summary>
    /// Status code tested against 0, 1 and 2 by on_grabHelper_click and SetwindowInfo; any other
    /// value shows no action button.
    /// </summary>
    int statu;
    /// <summary>
    /// Location of the target being shown, read from the data in SetwindowInfo; location below is
    /// the one passed to setinfo, and when the two are equal the panel treats the target as already
    /// held by the caller.
    /// </summary>
    int cur_location;
    int location;
    int reminedtime;      //目标抢夺时间
    int flying_id;        //飞艇ID
    int Tab;         //tab栏
    /// <summary>
    /// user_id of the target's occupier, sent as send_user_id in the battle request and passed to
    /// every head item.
    /// </summary>
    int fight_id;
    /// <summary>
    /// Count of helpdata entries, set by setdata and tested in on_grabHelper_click.
    /// </summary>
    int help_num;         //目标已有抢夺人数
    public List<C_headItem> helpData;  //目标抢夺人头像信息

    /// <summary>
    /// Wires each handler by its method name as a string, so renaming any on_*_click method
    /// silently breaks its button; helpData is also created here, so clear and sethead fail if init
    /// has not run.
    /// </summary>
    public void init()
    {
        helpData = new List<C_headItem>();
        Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));   //关闭按钮
        Viewer.button1.onClick.Add(new EventDelegate(this, "on_button1_click", new EventData(this, null)));     //界面1、2按钮;
        Viewer.button2.onClick.Add(new EventDelegate(this, "on_button2_click", new EventData(this, null)));
        Viewer.button3.onClick.Add(new EventDelegate(this, "on_button3_click", new EventData(this, null)));     //战斗、返回按钮
        Viewer.button4.onClick.Add(new EventDelegate(this, "on_button4_click", new EventData(this, null)));
        Viewer.button5.onClick.Add(new EventDelegate(this, "on_button5_click", new EventData(this, null)));
        Viewer.grabHelper.onClick.Add(new EventDelegate(this, "on_grabHelper_click", new EventData(this, null))); //帮助抢夺按钮

        Viewer.closeCede.onClick.Add(new EventDelegate(this, "on_closeCede_click", new EventData(this, null)));
        Viewer.certainCede.onClick.Add(new EventDelegate(this, "on_certainCede_click", new EventData(this, null)));
        Viewer.cancelCede.onClick.Add(new EventDelegate(this, "on_cancelCede_click", new EventData(this, null)));
    }

	public void on_button1_click(EventData e)  //领取
    {
        // Claim request: flying_id is nested under "data", and it is 0 until setdata has run.
        JSONNode _data = new JSONClass();
        _data["code"] = "29-5";
        _data["data"] = new JSONClass();
        _data["data"]["flying_id"].AsInt = this.flying_id;  
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }
    public void on_button2_click(EventData e)  //放弃
    {
        // Only opens the confirmation prompt; the give-up request itself is sent by
        // on_certainCede_click.
        Viewer.promot.SetActive(true);
    }
    public void on_button3_click(EventData e)  //战斗
    {
        // Registers a new battle proxy and hands it the request through the MVC manager; unlike
        // the socket requests, the fields sit at the top level rather than under "data", and round
        // is always 1.
        C_BattleProxy C_Battle = new C_BattleProxy();
        _root.MVCManagerInc.add_control("C_BattleProxy", C_Battle);
        JSONNode _data = new JSONClass();
        _data["code"] = "29-9";
        _data["round"].AsInt = 1;
        _data["flying_id"].AsInt = this.flying_id;
        _data["location"].AsInt = this.cur_location;
        _data["send_user_id"].AsInt = this.fight_id;
        _root.MVCManagerInc.send("C_BattleProxy", "get_data", _data);
    }
    public void on_button4_click(EventData e)  //返回
    {
        JSONNode _data = new JSONClass();
        _data["code"] = "29-3";
        _data["data"] = new JSONClass();
        _data["data"]["flying_id"].AsInt = flying_id;
        _data["data"]["location"].AsInt = cur_location;
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }
    public void on_button5_click(EventData e)  //领取资源
    {
        JSONNode _data = new JSONClass();
        _data["code"] = "29-8";
        _data["data"] = new JSONClass();
        _data["data"]["flying_id"].AsInt = flying_id;
        _data["data"]["location"].AsInt = cur_location;
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }
    public void on_closeBtn_click(EventData e)
    {
        // Removes this panel's control, then broadcasts "Show" so listeners can restore their
        // view.
        _root.MVCManagerInc.del_control("C_DragonInfo");
        C_Mineral DragonController = new C_Mineral();
        EventCenter.instance().send(this, "Show");
    }
    public void on_certainCede_click(EventData e)
    {
        // Sends the give-up request (29-7) and closes the panel right away, without waiting for a
        // reply.
        JSONNode _data = new JSONClass();
        _data["code"] = "29-7";
        _data["data"] = new JSONClass();
        _data["data"]["flying_id"].AsInt = flying_id;
        _root.NetProxyInc.send_to_socket_php(_data, true);
        _root.MVCManagerInc.del_control("C_DragonInfo");
        EventCenter.instance().send(this, "Show");
    }
    public void on_cancelCede_click(EventData e)
    {
        Viewer.promot.SetActive(false);
    }
    public void on_closeCede_click(EventData e)
    {
        Viewer.promot.SetActive(false);
    }
    public void on_grabHelper_click(EventData e) //帮助抢夺(资源点已开启,1-目标开启状态,0-未开启,2-关闭)
    {
        // Status 0 and status 2 show the same tip (10299); only status 1 can open the grab window,
        // and only when the target is not the caller's and has at least one helper.
        if (statu == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10299));//资源点暂未开启
        }
        else if (statu == 1)
        {
            if (cur_location == location)
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10300));//您已占领此目标
            }
            else if (help_num > 0)
            {
                Viewer.grabWin.SetActive(true);   //加入抢夺
            }
            else
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10301));//此目标暂时没有抢夺信息
            }
        }
        else if (statu == 2)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10299));
        }
    }
	/// <summary>
	/// Fields are stored before SetwindowInfo because it reads statu, location and Tab;
	/// CancelInvoke comes before InvokeRepeating so that calling setinfo again does not stack a
	/// second timer.
	/// </summary>
	public void setinfo(int tab, JSONNode _data,int Statu,int time,int Location)
	{
        data = _data;
        statu = Statu;
        location = Location;
        this.reminedtime = time;
        Tab = tab;
        CancelInvoke("Timer2");
        InvokeRepeating("Timer2", 0, 1);   
		SetwindowInfo (data);  
	}
	public void Timer2()   //界面刷新时间
	{
        // The first tick fires at once (delay 0). With time 3 the label shows 3, 2 and 1 over
        // three ticks, then the fourth tick clears the text and stops the timer.
        if (reminedtime <= 0)
        {
            CancelInvoke("Timer2");
            Viewer.time.text = string.Empty;
        }
        else
        {
            Viewer.time.text = StringUtil.getFormatTime(reminedtime);
            reminedtime--;
        }
	}
    public void Destroy()
	{
	}

    public void SetwindowInfo(JSONNode data)
    {
        // Tab values other than 0 and 2 leave styleFly with whatever text it already had.
        if (Tab == 0)
        {
            Viewer.styleFly.text = _root.getLanguageByCode(10302);
        }
        else if (Tab == 2)
        {
            Viewer.styleFly.text = _root.getLanguageByCode(10303);
        }

        // Every action button and the grab button are hidden first, so only the ones enabled below
        // for the current status stay visible after a refresh.
        Viewer.button1Spr.gameObject.SetActive(false);  //领取
        Viewer.button2Spr.gameObject.SetActive(false);  //放弃
        Viewer.button3Spr.gameObject.SetActive(false);  //战斗
        Viewer.button4Spr.gameObject.SetActive(false);  //返回
        Viewer.button5Spr.gameObject.SetActive(false);  //领取资源
        Viewer.chooseSpr.gameObject.SetActive(false);   //加入抢夺

        Viewer.grabHelper.gameObject.SetActive(false);  //查看
        Viewer.owner.SetActive(true);            //占领者信息
        Viewer.assit.SetActive(true);          //帮助抢人信息
        Viewer.des.SetActive(false);       //描述
        Viewer.label.gameObject.SetActive(true);     //舰种名
        Viewer.reminedNum.gameObject.SetActive(false);   //资源点剩余次数
        Viewer.kind2Spr.gameObject.SetActive(true);
        Viewer.kind1Spr.gameObject.SetActive(false);
        Viewer.kind3Spr.gameObject.SetActive(false);
        Viewer.title.text = _root.getLanguageByCode(10304);
        // cur_location must be set here, because the button handlers and sethead all read it.
        cur_location = data["location"].AsInt;
        if (statu == 0)
        {
            Viewer.button3Spr.gameObject.SetActive(true);
            Viewer.button4Spr.gameObject.SetActive(true);
        }
        else if (statu == 1)
        {
            // Example: location 5 passed to setinfo and data location 5 shows claim and give up;
            // data location 7 shows the grab-help button instead.
            if (location == data["location"].AsInt)   //领取、放弃
            {
                Viewer.button1Spr.gameObject.SetActive(true);
                Viewer.button2Spr.gameObject.SetActive(true);
            }
            else
            {
                Viewer.grabHelper.gameObject.SetActive(true); //帮助抢夺
            }
        }
        else if (statu == 2)   //领取资源
        {
            if (location == data["location"].AsInt)
            {
                Viewer.button5Spr.gameObject.SetActive(true);
            }
        }
        setdata(data);
    }

	public void setdata(JSONNode data)
	{
        // fight_id and flying_id are set here, so the handlers send zeros until setinfo has run at
        // least once.
        fight_id = data["user_id"].AsInt;
        int level = data["userinfo"]["level"].AsInt;
        int quantity = data["quantity"].AsInt;
        int maxworkseconds = data["maxworkseconds"].AsInt;
        int profit = 0;
        flying_id = data["flying_id"].AsInt;
        

        //查看飞艇名
        string strsql_flying = "SELECT * FROM sg_flying WHERE id IN (" + this.flying_id + ") ";
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, strsql_flying);
        // If several rows match, the last one's name is kept; if none match, kind keeps its
        // earlier text.
        while (qr.Step())
        {
            Viewer.kind.text = qr.GetString("name");
        }
        qr.Release();
		
		//基础收益公式
        profit =(int)((0.25+level*0.005)*maxworkseconds*quantity/100.0);
		Viewer.production.text = (string)data["quantity"];
		Viewer.occupier_name.text =(string)data["userinfo"]["nickname"];
        Viewer.occupier_lev.text =  "lv." + (string)data["userinfo"]["level"];

        int extends = data["extends"].AsInt;//加成		
		// The bonus label is written only when the bonus is positive; otherwise it keeps its
		// previous text.
		if (extends > 0)
		{
			Viewer.extend.text = _root.getLanguageByCode(10305) + (string)data["extends"] + _root.getLanguageByCode(10255);
		}
		
        JSONArray helpdata = data["helpdata"] as JSONArray;
        //基础收益＋抢人收益
		Viewer.profit.text = _root.getLanguageByCode(10306) + profit + _root.getLanguageByCode(10014);
        // Integer division gives whole hours, so 5400 seconds shows as 1.
        Viewer.profit_time.text = _root.getLanguageByCode(10307) + maxworkseconds/3600 + _root.getLanguageByCode(10259);

        int length2 = helpdata.Count;
        help_num = length2;
        if (length2 > 0)
        {
            // Shows the helper count out of a fixed 3. Each helper entry is an array whose index 1
            // holds the name, and Viewer.helpers needs a slot for every entry.
            Viewer.num.text = length2 + "/" + 3;
            for (int i = 0; i < length2; i++)
            {
                JSONArray helper2 = helpdata[i] as JSONArray;
                Viewer.helpers[i].text = (string)helper2[1];
            }
            // Head items are rebuilt only when there is at least one helper.
            sethead(helpdata);
        }
        
	}

	public void sethead(JSONArray helpdata)
    {
        // Destroys the previous head items first, so repeated calls do not pile up items in the
        // scroll view.
        clear();
        int length = helpdata.Count;
        for (int i = 0; i < length; i++)
        {
            JSONArray helper = helpdata[i] as JSONArray;

            Transform TempTransform = Instantiate(Viewer.Item) as Transform;
            TempTransform.parent = Viewer.ScrollView.transform;
            if (i % 2 == 0)
            {
                TempTransform.localPosition = new Vector3(35, 140 - 70 * i, 0);
            }
            else
            {
                TempTransform.localPosition = new Vector3(240, 140 - 70 * (i - 1), 0);
            }
            // This replaces the two-column position set just above, so items stack in one column:
            // i = 0, 1 and 2 give y = 140, 60 and -20.
            TempTransform.localPosition = new Vector3(35, 140 - 80 * i, 0);
            TempTransform.localScale = Vector3.one;

            // Each head item gets the target's flying id, location and occupier id so it can act
            // on this target, and it is kept in helpData so clear can destroy it later.
            C_headItem HeadController = new C_headItem();
            HeadController.Build(TempTransform.gameObject, base.transform);
            HeadController.Modeler.setinfo(helper, this.flying_id, this.cur_location,this.fight_id);
            helpData.Add(HeadController);
        }
    }
    public void clear()
    {
        int all = helpData.Count;
        for (int i = 0; i < all; i++)
        {
            C_headItem TempItemCtrl = helpData[i];
            // Destroys each controller before the list is emptied; Clear alone would leave their
            // objects in the scene.
            TempItemCtrl.Destroy();
        }
        helpData.Clear();
    }

}
