///时限转盘活动
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Runs the timed wheel from one server code, "38-13", whose data.type selects the action: 1 loads
/// the state, 2 claims the first-recharge reward and 3 spins the wheel. Every reply lands in
/// Php_38_13. That method branches on content.tag and then refreshes the labels for the selected
/// wheel.
/// </summary>
public class M_LuckyTurn : ModelBase
{
    public C_LuckyTurn Controler; 
    public V_LuckyTurn Viewer;

    /// <summary>
    /// Seconds left in the activity; countTime shows it and then lowers it by one on each call.
    /// </summary>
    private long remainTime;
    /// <summary>
    /// Reward strings in bronze, silver, gold order, so lastButtonIndex picks the current wheel's
    /// entry.
    /// </summary>
    private ArrayList ItemsInfos = new ArrayList();
    /// <summary>
    /// 跟踪当前按钮索引
    /// </summary>
    private int lastButtonIndex;
    /// <summary>
    /// C_CommonIcon controllers currently shown in the grid, kept so destroyItems can tear them
    /// down.
    /// </summary>
    private ArrayList itemList = new ArrayList();
    /// <summary>
    /// The latest 38-13 reply of any type; chageSelectedUI reads wheellevel from it, so it must be
    /// set before that runs.
    /// </summary>
    private JSONNode jsonData_init;
    private enum Type
    {
        Bronze,//0
        Silver,//1
        Gold,  //2
    };

    public void init()
    {
        // The listener is registered before the request goes out, so the reply has a handler.
        EventCenter.instance().asyn_add(this, "Php_38_13");
        sendPhpRequest();
        int buttonLength = 3;

        // Viewer.Buttons must hold at least three entries. Each one gets its index as a string in
        // EventData, which is what on_select_button_click switches on.
        for (int i = 0; i < buttonLength; i++)
        {
            Viewer.Buttons[i].onClick.Add(new EventDelegate(this, "on_select_button_click", new EventData(this, i + "")));
        }
        Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_recharge_click", new EventData(this,null)));
        Viewer.FirestGetButton.onClick.Add(new EventDelegate(this, "on_first_recharge_get_click", new EventData(this,null)));
        Viewer.TurnButton.onClick.Add(new EventDelegate(this, "on_turn_click", new EventData(this,null)));
        
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_13");
    }

    private void sendPhpRequest()
    {
        JSONNode _params = new JSONClass();
        _params["code"] = "38-13";
        _params["data"]["type"] = "1"; //1为初始化
        _root.NetProxyInc.send_to_socket_php(_params, true);
    }

    /// <summary>
    /// Shared handler for all three request types. It first sets the first-recharge button from
    /// buyfirst and firstdraw, then takes the branch for the tag, and last refreshes the level
    /// labels.
    /// </summary>
    private void Php_38_13(EventData e)
    {
        jsonData_init = e.Data as JSONNode;
        string status = jsonData_init["content"]["tag"];
        string isPanRecharge = jsonData_init["content"]["buyfirst"];//true:已充值;false:未充值
        string isFirestRecharge = jsonData_init["content"]["firstdraw"];//true:未领取;false:已领取
        //判断是否充值及领取
        if (isPanRecharge == "true")
        {
            if (isFirestRecharge == "false")
            {
                 setButtonGray();
                Viewer.FirestGetButton.transform.parent.Find("text1").GetComponent<UILabel>().text = _root.getLanguageByCode(10202);
            }
        }
        else
        {
            setButtonGray();
            Viewer.FirestGetButton.transform.parent.Find("text1").GetComponent<UILabel>().text = _root.getLanguageByCode(10564);
        }

        switch (status)
        {
            case "1":           //初始化（没有返回奖励）
                string startTime = jsonData_init["content"]["starttime"];
                string endTime = jsonData_init["content"]["endtime"];
                remainTime = long.Parse(jsonData_init["content"]["remaintime"]);

                // The first tick runs at once and then one runs every second, so the countdown
                // shows without waiting a second.
                InvokeRepeating("countTime",0,1.0f);
                showActivityDate(startTime, endTime);

                var wheellist = jsonData_init["content"]["luckywheellist"];
                string bronze = wheellist["bronze"];
                string silver = wheellist["silver"];
				string gold = wheellist["gold"];

				ItemsInfos.Add(bronze);
				ItemsInfos.Add(silver);
				ItemsInfos.Add(gold);
				
				// Started by name, so it needs the IEnumerator method named setItemList.
				StartCoroutine("setItemList");
				
				break;
			// Any tag other than "1" is treated as a reward reply: the purse is refreshed and a
			// reward window is opened.
			default:
                //刷新玩家信息 
                var purse = jsonData_init["content"]["purse"];
                _root.RefreshPurse(purse);
				//获得奖励
				var rewards = jsonData_init["content"]["rewards"];
				RewardData _RewardData = new RewardData();
				_RewardData.init(_root, rewards);

				// The window is cloned from the rewardMC template and placed beside the lucky-turn
				// view at the origin with unit scale.
				Transform RewardViewerTransform = Object.Instantiate(Viewer.rewardMC) as Transform;
				RewardViewerTransform.parent = this.Viewer.transform.parent;
				RewardViewerTransform.localPosition = Vector3.zero;
				RewardViewerTransform.localScale = Vector3.one;

				C_RewardWindow _ControlBase = new C_RewardWindow();
				// The controller is registered with the MVC manager before it is built and given
				// the reward data.
				_root.MVCManagerInc.add_control("C_RewardWindow", _ControlBase);
				_ControlBase.Build(RewardViewerTransform.gameObject, this.transform);
				_ControlBase.Modeler.setInfo(_RewardData);

				break;
        }
        
        chageSelectedUI();
    }

    //显示活动日期
    private void showActivityDate(string startTime ,string endTime)
    {
        // The timestamps come as numeric strings; a non-numeric value makes double.Parse throw.
        startTime = DateTimeUtil.time_to_string_e8(double.Parse(startTime));
        endTime = DateTimeUtil.time_to_string_e8(double.Parse(endTime));
        Viewer.StartTime.text = string.Format(_root.getLanguageByCode(10622), startTime, endTime);
    }

    //转盘活动剩余时间
    private void countTime()
    {
           
        if (remainTime <= 0)
        {
            Viewer.RemainTime.text = _root.getLanguageByCode(10257);
        }
        else
        {
            // Adds the seconds to DateTime's zero value (Jan 1, 00:00), so DayOfYear - 1 gives
            // whole days. For example, 90061 s becomes Jan 2 01:01:01, which shows 1 day, 1 hour,
            // 1 minute.
            var time = new System.DateTime();
            time = time.AddSeconds(remainTime);
            Viewer.RemainTime.text = string.Format(_root.getLanguageByCode(10621), time.DayOfYear - 1, time.Hour, time.Minute); 
            // It counts down after display, so the shown value lags one tick behind the field.
            remainTime -= 1;
        }    
    }
    /// <summary>
    ///点击事件 
    /// </summary>
    /// <param name="e"></param>
    private void on_select_button_click(EventData e)
    {
        // A name other than "0" to "2" skips the swap, but the list and labels are still rebuilt.
        switch(e.Name)
        {
            case "0":
                clickCurrentButton(0);
                break;
            case "1":
                clickCurrentButton(1);
                break;
            case "2":
                clickCurrentButton(2);
                break;
        }

        StartCoroutine("setItemList");
        chageSelectedUI();
    }

    //点击按钮的动作
    private void clickCurrentButton(int currentButtonIndex)
    {
        string currentSpriteName = Viewer.Buttons[currentButtonIndex].GetComponent<UISprite>().spriteName;
        string lastSpriteName = Viewer.Buttons[lastButtonIndex].GetComponent<UISprite>().spriteName;
             
        Viewer.Buttons[currentButtonIndex].GetComponent<UISprite>().spriteName = lastSpriteName;
        Viewer.Buttons[currentButtonIndex].GetComponent<BoxCollider>().enabled = false;
        Viewer.Buttons[lastButtonIndex].GetComponent<UISprite>().spriteName = currentSpriteName;
        Viewer.Buttons[lastButtonIndex].GetComponent<BoxCollider>().enabled = true;

        lastButtonIndex = currentButtonIndex;
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    /// <returns></returns>
    private IEnumerator setItemList()
    {
        // Requires ItemsInfos to have been filled by a tag "1" reply, or the index read below
        // fails.
        destroyItems();

        // New icons are created only after this yield, at the end of the frame in which the old
        // ones were destroyed.
        yield return new WaitForEndOfFrame();
        //设置当前所看到的层的奖励列表
        string info = ItemsInfos[lastButtonIndex] as string;
        // One icon per comma-separated piece; a string with three pieces gives three icons.
        string[] itemInfos = info.Split(',');
        for (int i = 0; i < itemInfos.Length; i++)
        {
            Transform item = Object.Instantiate(Viewer.Item) as Transform;
            Viewer.Grid.AddChild(item);
            item.localScale = Vector3.one;

            C_CommonIcon itemControler = new C_CommonIcon();
            itemControler.Build(item.gameObject, this.transform);
            itemControler.Modeler.setRewardInfo(itemInfos[i]);

            itemList.Add(itemControler);
        }
        // Scrolls back to the start after the grid has been filled again.
        Viewer.ScrollView.ResetPosition();
    }

    //销毁列表
    private void destroyItems()
    {
        if (itemList != null)
        {
            // Calls Destroy on each controller and then empties the list, so no icon is destroyed
            // twice.
            for (int i = 0; i < itemList.Count; i++)
            {
                C_CommonIcon item = itemList[i] as C_CommonIcon;
                item.Destroy();
            }
        }
        itemList.Clear();
    }

    private void chageSelectedUI()
    {
        string needRecharge = " ";
        string levelText = " ";
        Color color = Color.white;
        JSONNode wheelLevels = jsonData_init["content"]["wheellevel"];
        // An index outside 0 to 2 leaves both texts as " " and the color white. The "[rrggbb]"
        // prefix is NGUI color markup for the label. The label color is copied from the "text1"
        // label beside the button.
        switch (lastButtonIndex)
        {
            case 0:
                needRecharge = wheelLevels["bronze"].Value;
                levelText = "[00ff00]" + _root.getLanguageByCode(10272); //青铜宝箱
                color = Viewer.Buttons[0].transform.parent.Find("text1").GetComponent<UILabel>().color;
                break;
            case 1:
                needRecharge = wheelLevels["silver"].Value;
                levelText = "[00c8ff]" + _root.getLanguageByCode(10273);  //白银宝箱
                color = Viewer.Buttons[1].transform.parent.Find("text1").GetComponent<UILabel>().color;
                break;
            case 2:
                needRecharge = wheelLevels["gold"].Value;
                levelText = "[ff00ff]" + _root.getLanguageByCode(10274);  //黄金宝箱
                color = Viewer.Buttons[2].transform.parent.Find("text1").GetComponent<UILabel>().color;
                break;
        }

        Viewer.RechargeMoney.text = needRecharge;
        Viewer.LevelText.text = levelText;
        Viewer.LevelText.color = color;
    }

    private void on_recharge_click()
    {
        //模块挡板
        if(!_root.Modules["recharge"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        C_Recharge _ControlBase = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", _ControlBase);
    }

    private void on_first_recharge_get_click()
    {
        JSONNode _params = new JSONClass();
        _params["code"] = "38-13";
        // The reply goes through Php_38_13 like every other 38-13 response.
        _params["data"]["type"] = "2";  //2为领取首次充值奖励
        _root.NetProxyInc.send_to_socket_php(_params, true);
    }

    private void on_turn_click()
    {
        JSONNode _params = new JSONClass();
        _params["code"] = "38-13";
        _params["data"]["type"] = "3"; //3为请求抽奖
        // The selected button decides which wheel spins; an index outside 0 to 2 sends no
        // wheeltype.
        switch (lastButtonIndex)
        {
            case 0:
                _params["data"]["wheeltype"] = "bronze";
                
                break;
            case 1:
                _params["data"]["wheeltype"] = "silver";
                break;
            case 2:
                _params["data"]["wheeltype"] = "gold";
                break;
        }
       
        _root.NetProxyInc.send_to_socket_php(_params, true);
    }

    //设置按钮不可用的色泽
    private void setButtonGray()
    {
        // Turning off the collider stops clicks, and the blue tint marks the button as
        // unavailable.
        Viewer.FirestGetButton.GetComponent<UISprite>().color = Color.blue;
        Viewer.FirestGetButton.GetComponent<BoxCollider>().enabled = false; ;
    }
 }
