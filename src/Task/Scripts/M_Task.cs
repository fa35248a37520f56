/*
 * Model for the daily activity screen. init wires the buttons, subscribes to Php_16_1 and
 * Php_16_2, and sends request 16-1. That reply rebuilds the task rows, records the three box
 * statuses and ids, and scales the progress bar by the score. Clicking a box stores its index in
 * k, styles the claim button by status, and lists its rewards from the local sg_dailyscore table.
 * The claim button sends 16-2 with that box's id only when isClick is set. The reply fills a
 * second panel and requests 16-1 again. Destroy, called by C_Task, drops both subscriptions.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections.Generic;

/**
 * 活跃度列表
 */
public class M_Task : ModelBase
{
	public V_Task Viewer;
	public C_Task Controler;
    /// <summary>
    /// Row controllers made by initList. They are destroyed and cleared on each refresh.
    /// </summary>
    public List<C_TaskItem> TasklList;
    /// <summary>
    /// status and Dailyscore_id are indexed by box 0–2 and filled by SetListScore from each 16-1
    /// reply.
    /// </summary>
    public string[] status= new string[3];
    public string[] Dailyscore_id = new string[3];
    /// <summary>
    /// Set true only by selecting a box whose status is "completed". It gates on_RewardBtn_click.
    /// </summary>
    public bool isClick = false;
    /// <summary>
    /// DailyReward sends box k's id, and the 16-2 reply shows rewards for whatever box k holds when
    /// the reply arrives.
    /// </summary>
    public int k; //0，1，2 对应三个领奖箱
    public int currentScore;//当前活跃度
    /// <summary>
    /// The score divided by 100 becomes the bar's x scale, so a score of 45 gives 0.45.
    /// </summary>
    public float _length;//当前进度值
    //奖励预制
    public List<C_CommonIcon> iconList;
    /// <summary>
    /// iconList fills the preview panel RewardObj and iconList2 the obtained panel RewardObj2. Each
    /// is emptied before it is refilled.
    /// </summary>
    public List<C_CommonIcon> iconList2;
	
	public void init ()
	{
        // The lists are created before the first request is sent, because the reply handlers use
        // them.
        TasklList = new List<C_TaskItem>();
        iconList = new List<C_CommonIcon>();
        iconList2 = new List<C_CommonIcon>();
        Viewer.ExitBtn.onClick.Add(new EventDelegate(this, "on_ExitBtn_click", new EventData(this, null)));
        //宝箱 领取奖励  关闭按钮
        for (int i = 0; i < 3; i++) 
        {   
            // The box index travels as EventData.Data and is read back with (int)e.Data. BoxBtn
            // and RewardBoxtn lead to handlers with the same body.
            Viewer.BoxBtn[i].onClick.Add(new EventDelegate(this,"on_BoxBtn_click",new EventData(this,null,i)));
        }
        for (int i = 0; i < 3; i++)
        {
            Viewer.RewardBoxtn[i].onClick.Add(new EventDelegate(this, "on_RewardBoxtn_click", new EventData(this, null, i)));
        }
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click", new EventData(this, null)));
        Viewer.RewardBtn.onClick.Add(new EventDelegate(this, "on_RewardBtn_click", new EventData(this, null)));
        //获得道具框确认
        Viewer.certainBtn.onClick.Add(new EventDelegate(this,"on_certainBtn_click", new EventData(this, null)));
        Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
        // The event names equal the handler method names below, and Destroy removes exactly these
        // two.
        EventCenter.instance().asyn_add(this, "Php_16_1");
        EventCenter.instance().asyn_add(this, "Php_16_2");

        // The first list request is sent only after both subscriptions exist.
        TaskItem();
	}
	
	public void Destroy ()
	{
        EventCenter.instance().remove(this, "Php_16_1");
        EventCenter.instance().remove(this, "Php_16_2");
	}
    public void TaskItem() 
    {
        JSONNode m = new JSONClass();
        m["code"] = "16-1";
        // Request 16-1 carries an empty data string.
        m["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(m, true);
    }
    //请求每日奖励
    public void DailyReward() 
    {
        JSONNode m = new JSONClass();
        m["code"] = "16-2";
        m["data"] = new JSONClass();
        // Sends the server id SetListScore stored for box k, not k itself.
        m["data"]["dailyscore_id"] = Dailyscore_id[k].ToString();
        _root.NetProxyInc.send_to_socket_php(m, true);
    }
    //响应16-1
    public void Php_16_1(EventData e)
    {
        // The reply's content holds dailytasklist (rows), dailyscorelist (box entries) and
        // dailytaskscore (an integer score).
        JSONArray listdata = (e.Data as JSONNode)["content"]["dailytasklist"] as JSONArray;
        JSONArray ListScore = (e.Data as JSONNode)["content"]["dailyscorelist"] as JSONArray;
        initList(listdata);
        SetListScore(ListScore);
        currentScore = (e.Data as JSONNode)["content"]["dailytaskscore"].AsInt;
        // The label shows only the current score followed by "/".
        Viewer.CurScore.text = currentScore + "/";
        // A score above 100 gives a scale above 1.
        _length = currentScore / 100.0f;
        Viewer.Bar.transform.localScale = new Vector3(_length, 1, 1);
    }
    //响应16-2
    public void Php_16_2(EventData e) 
    {
        JSONNode code = (e.Data as JSONNode)["content"];
        // If content equals "null", nothing is shown and no refresh request is sent.
        if (code== "null") 
        {
            return;
        }
        JSONNode rewardData = (e.Data as JSONNode)["content"]["rewards"];
      
        // RewardData receives the reply's rewards. The panel icons, however, are built from the
        // local table row for box k.
        RewardData rd = new RewardData();
        rd.init(_root, rewardData);
        rewardItemInit2(k);    
        Viewer.RewardObj2.SetActive(true);
        // Asks for the list again so box states and score reflect the claim.
        TaskItem();
    }

    //判断箱子是否领取
    public void SetListScore(JSONArray ListScore) 
    {
        // Reads exactly the first three entries of dailyscorelist.
        for (int i = 0; i < 3; i++) 
        {
            status[i]= ListScore[i]["status"];
            Dailyscore_id[i] = ListScore[i]["dailyscore_id"];
            // Only "completed" shows the reward box with its effect; any other status shows the
            // normal box. Only "completed" boxes can be claimed through the click handlers.
            if (status[i] == "completed")
            {
                Viewer.Box_normals[i].active=false;
                Viewer.Box_rewards[i].active= true;
                Viewer.BoxRewardEffects[i].SetActive(true);
            }
            else
            {
                Viewer.BoxRewardEffects[i].SetActive(false);
                Viewer.Box_normals[i].active = true;
                Viewer.Box_rewards[i].active = false;
            }
        }
    }

    /// <summary>
    /// 活跃度条目生成
    /// </summary>
    /// <param name="listData"></param>
    public void initList(JSONArray listData)
    {
        // Old rows are destroyed first so repeated 16-1 replies do not stack rows.
        cleanControls();
        int len = listData.Count;
        for (int i = 0; i < len; i++)
        {
            JSONNode data = listData[i];
            Transform itemInst = Instantiate(Viewer.TaskItem) as Transform;
            itemInst.parent = Viewer.ScrollView.transform;
            // Rows go downward 160 units apart, so row 2 sits at y = -320.
            itemInst.localPosition = new Vector3(0, -i * 160, 0);
            itemInst.localScale = new Vector3(1, 1, 1);
            C_TaskItem ControlInst = new C_TaskItem();
            // The row's view is the new instance, and its model is parented under this model's
            // transform.
            ControlInst.Build(itemInst.gameObject, transform);
            ControlInst.Modeler.setInfo(data, i);
            TasklList.Add(ControlInst);
        }
    }

    private void cleanControls()
    {
        for (int i = 0; i < TasklList.Count; i++)
        {
            ControlBase item = TasklList[i];
            item.Destroy();
        }
        TasklList.Clear();
    }
    /**
     * 关闭界面
     */
    public void on_ExitBtn_click(EventData e)
    {
        // Removing C_Task runs its Destroy, which also calls this model's Destroy.
        _root.MVCManagerInc.del_control("C_Task");
    }

    /// <summary>
    /// 宝箱 领取奖励
    /// </summary>
    /// <param name="e"></param>
    public void on_BoxBtn_click(EventData e)
    {
        for (int i = 0; i < 3; i++) 
        {
            // Only the box whose index equals e.Data is handled; if e.Data is outside 0–2, nothing
            // inside the loop runs.
            if (i == (int)e.Data) 
            {
                k = i;
              
                UIButton UIBtn = Viewer.RewardBtn.transform.GetComponent("UIButton") as UIButton;
                // "completed" gives a white, enabled button and sets isClick. "finished" and
                // "inprogress" grey it out, disable it and clear isClick, and they show different
                // texts. Any other status, including null before the first reply, leaves the
                // button and isClick unchanged.
                if (status[i] == "completed")
                {
                    Viewer.RewardBtn_sprite.color = new Color(1, 1, 1);
                    Viewer.label.color = new Color(1, 1, 1);
                    Viewer.label.effectColor = new Color(112 / 255f, 28 / 255f, 5 / 255f);
                    UIBtn.enabled = true;
                    isClick = true;
                    Viewer.comStatu.text = _root.getLanguageByCode(10480);
                }
                else if (status[i] == "finished")
                {
                    Viewer.RewardBtn_sprite.color = new Color(0, 0, 1);
                    Viewer.label.color = new Color(0.5f, 0.5f, 0.5f);
                    Viewer.label.effectColor = new Color(0, 0, 0);
                    UIBtn.enabled = false;
                    isClick = false;
                    Viewer.comStatu.text = _root.getLanguageByCode(10202);
                }
                else if(status[i]== "inprogress") 
                {
                    Viewer.RewardBtn_sprite.color = new Color(0,0,1);
                    Viewer.label.color = new Color(0.5f, 0.5f, 0.5f);
                    Viewer.label.effectColor = new Color(0, 0, 0);
                    UIBtn.enabled = false;
                    isClick = false;
                    Viewer.comStatu.text = _root.getLanguageByCode(10480);
                }
                // Each box has its own language entry for the needed-score text, and its rewards
                // come from table row i+1.
                if (i == 0)
                {
                    Viewer.NeedIntegral.text = _root.getLanguageByCode(10481);
                    rewardItemInit(i);
                }
                else if (i == 1)
                {
                    Viewer.NeedIntegral.text = _root.getLanguageByCode(10482);
                    rewardItemInit(i);
                }
                else 
                {
                    Viewer.NeedIntegral.text = _root.getLanguageByCode(10483);
                    rewardItemInit(i);
                }
            }          
        }
      
        // The preview panel opens even when no box matched, and it then keeps its previous
        // contents.
        Viewer.RewardObj.active =true;
    }
    /// <summary>
    /// 宝箱奖励
    /// </summary>
    /// <param name="e"></param>
    public void on_RewardBoxtn_click(EventData e)
    {
        // Same body as on_BoxBtn_click, so changes to one should be made in both.
        for (int i = 0; i < 3; i++)
        {
            if (i == (int)e.Data)
            {
                k = i;
               
                UIButton UIBtn = Viewer.RewardBtn.transform.GetComponent("UIButton") as UIButton;
                if (status[i] == "completed")
                {
                    Viewer.RewardBtn_sprite.color = new Color(1, 1, 1);
                    Viewer.label.color = new Color(1, 1, 1);
                    Viewer.label.effectColor = new Color(112 / 255f, 28 / 255f, 5 / 255f);
                    UIBtn.enabled = true;
                    isClick = true;
                    Viewer.comStatu.text = _root.getLanguageByCode(10480);
                }
                else if (status[i] == "finished")
                {
                    Viewer.RewardBtn_sprite.color = new Color(0, 0, 1);
                    Viewer.label.color = new Color(0.5f, 0.5f, 0.5f);
                    Viewer.label.effectColor = new Color(0, 0, 0);
                    UIBtn.enabled = false;
                    isClick = false;
                    Viewer.comStatu.text = _root.getLanguageByCode(10202);
                }
                else if (status[i] == "inprogress")
                {
                    Viewer.RewardBtn_sprite.color = new Color(0, 0, 1);
                    Viewer.label.color = new Color(0.5f, 0.5f, 0.5f);
                    Viewer.label.effectColor = new Color(0, 0, 0);
                    UIBtn.enabled = false;
                    isClick = false;                  
                    Viewer.comStatu.text = _root.getLanguageByCode(10480);
                }
                if (i == 0)
                {
                    Viewer.NeedIntegral.text = _root.getLanguageByCode(10481);
                    rewardItemInit(i);
                }
                else if (i == 1)
                {
                    Viewer.NeedIntegral.text = _root.getLanguageByCode(10482);
                    rewardItemInit(i);
                }
                else
                {
                    Viewer.NeedIntegral.text = _root.getLanguageByCode(10483);
                    rewardItemInit(i);
                }
            }
        }
        
        Viewer.RewardObj.active = true;
    }
    public void on_RewardBtn_click(EventData e) 
    {
        // Claims only when the last selected box was "completed". The preview closes right after
        // sending, before the reply arrives.
        if (isClick == true)
        {
            DailyReward();
            Viewer.RewardObj.active = false;
        }
    }
    /// <summary>
    /// 奖励领取面板三个关闭
    /// </summary>
    /// <param name="e"></param>
    public void on_certainBtn_click(EventData e)
    {
        // Hides the obtained panel only. Its icons stay until the next rewardItemInit2.
        Viewer.RewardObj2.SetActive(false);
    }
    public void on_closeBtn_click(EventData e)
    {
        Viewer.RewardObj2.SetActive(false);
    }
    public void on_CloseBtn_click(EventData e) 
    {
        // Hides the preview panel only. Its icons stay until the next box click.
        Viewer.RewardObj.active= false;
    }
    /// <summary>
    /// 宝箱奖励奖品
    /// </summary>
    /// <param name="i"></param>
    public void rewardItemInit(int i)
    {
        // Clears the previous preview icons before building new ones.
        cleanCommonIcon();
        SQLiteQuery q = null;
        string rewards = null;
        // Table ids start at 1, so box 0 reads row id 1.
        string sql = "SELECT * FROM sg_dailyscore WHERE id = " + (i + 1);
        q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        if (q.Step())
        {
            rewards = q.GetString("dailyscorerewards");
        }
        // The query is released before the icons are built.
        q.Release();
        // Each comma-separated piece becomes one icon through setRewardInfo.
        string[] Reward = rewards.Split(","[0]);//传10022,1540,3307
        if (Reward.Length <=0) 
        {
            return ;
        }
        for (var i1 = 0; i1 < Reward.Length; i1++)
        {
            Transform item = Instantiate(Viewer.item) as Transform;
            Transform parent = Viewer.parentItem.transform;
            item.parent = parent;
            // Icons run left to right 136 apart from -178, so three rewards sit at x = -178, -42
            // and 94.
            item.localPosition = new Vector3(-178 + 136 * i1, 0, 0);
            item.localScale = Vector3.one;
            C_CommonIcon IconInst = new C_CommonIcon();
            IconInst.Build(item.gameObject, transform);
            IconInst.Modeler.setRewardInfo(Reward[i1]);
            iconList.Add(IconInst);
        }
    }
    /// <summary>
    /// 领取奖励 奖品
    /// </summary>
    /// <param name="i"></param>
    public void rewardItemInit2(int i)
    {
        // Same steps as rewardItemInit, but it uses the Item template under ItemIcon for the
        // obtained panel and tracks the icons in iconList2.
        cleanCommonIcon2();
        SQLiteQuery q = null;
        string rewards = null;
        string sql = "SELECT * FROM sg_dailyscore WHERE id = " + (i + 1);
        q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        if (q.Step())
        {
            rewards = q.GetString("dailyscorerewards");
        }
        q.Release();
        string[] Reward = rewards.Split(","[0]);//传10022,1540,3307
        if (Reward.Length <= 0)
        {
            return;
        }
        for (var i1 = 0; i1 < Reward.Length; i1++)
        {
            Transform item = Instantiate(Viewer.Item) as Transform;
            Transform parent = Viewer.ItemIcon.transform;
            item.parent = parent;
            item.localPosition = new Vector3(-178 + 136 * i1, 0, 0);
            item.localScale = Vector3.one;
            C_CommonIcon IconInst = new C_CommonIcon();
            IconInst.Build(item.gameObject, transform);
            IconInst.Modeler.setRewardInfo(Reward[i1]);
            iconList2.Add(IconInst);
        }
    }
    private void cleanCommonIcon()
    {
        // Destroys each icon controller, then empties the list.
        for (int i = 0; i < iconList.Count; i++)
        {
            ControlBase item = iconList[i];
            item.Destroy();
        }
        iconList.Clear();
    }
    private void cleanCommonIcon2()
    {
        // Destroys each obtained-panel icon controller, then empties iconList2.
        for (int i = 0; i < iconList2.Count; i++)
        {
            ControlBase item = iconList2[i];
            item.Destroy();
        }
        iconList2.Clear();
    }
}
