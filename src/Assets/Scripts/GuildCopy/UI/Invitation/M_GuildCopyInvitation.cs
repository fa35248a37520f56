/*
 * Runs the guild-copy invitation panel. It builds a list of player rows from a JSON array and
 * sends invite, hire and list-refresh requests to the server. Rows call back into invationClick
 * and hireClick. Hire and refresh first open a tip panel, and the request is sent only from that
 * panel's confirm callback. Each request reads the team id from the model registered as
 * "C_GuildCopyPoint_Captain", so that model must exist whenever a request is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_GuildCopyInvitation : ModelBase
{
    public V_GuildCopyInvitation Viewer;
    public C_GuildCopyInvitation Controler;

    //邀请列表数组
    List<C_GuildCopyInvitationItem> itemList;

    /// <summary>
    /// Carries the chosen player from hireClick to on_hire_confirm_Click. A second hire click
    /// before confirming overwrites it, so only the last one is sent.
    /// </summary>
    private string user_id_temp;                //用户id

    /// <summary>
    /// Number of rows filled by the last initData call.
    /// </summary>
    private int itemNum = 0;                    //Item总数
    /// <summary>
    /// Must run before initData, because itemList is created here.
    /// </summary>
    public void init()
    {
        itemList = new List<C_GuildCopyInvitationItem>();
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click"));
        // Confirm uses the same handler as Return, so it only closes the panel.
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_return_click"));
        // The refresh button is optional on the view.
        if (null != Viewer.RefreshBtn)
        {
            Viewer.RefreshBtn.onClick.Add(new EventDelegate(this, "on_hireRefresh_click"));
        }
        
        
    }

    //关闭
    void on_return_click()
    {
        _root.MVCManagerInc.del_control("C_GuildCopyInvitation");
    }


    #region 刷新按钮事件
    void on_hireRefresh_click()
    {
       
            // A new tip panel is created on every click. Local scale and position are reset after
            // reparenting so it sits centred under the NGUI root at normal size.
            Transform instObj = UnityEngine.Object.Instantiate(Viewer.TipsPanel) as Transform;
            instObj.parent = SceneConfig.instance().NGUIRoot;
            instObj.localScale = new Vector3(1, 1, 1);
            instObj.localPosition = new Vector3(0, 0, 0);

            TipPanel tipPanel = instObj.GetComponent<TipPanel>();
            // The refresh request is only sent if the player confirms in this dialog.
            tipPanel.confirm = new TipPanel.ConfirmCallBack(on_on_hireRefresh_click_Confirm_Click);
            tipPanel.init("刷新列表", "刷新列表需要花费10元宝，确定要刷新吗？");
       
    }

    //on_hireRefresh_click 确定
    void on_on_hireRefresh_click_Confirm_Click()
    {
       
            JSONNode request = new JSONClass();
            request["code"] = "43-19";
            request["data"] = new JSONClass();
           
            request["data"]["team_copy_team_id"] = ((M_GuildCopyPoint)_root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain")).getTeamcopyId();//队伍唯一ID
            
            _root.NetProxyInc.send_to_socket_php(request, true);
       
    }
    #endregion


    #region 邀请和雇佣按钮
    //邀请按钮
    public void invationClick(string user_id)
    {
        JSONNode request = new JSONClass();
        request["code"] = "43-8";
        request["data"] = new JSONClass();
        request["data"]["team_copy_team_id"] = ((M_GuildCopyPoint)_root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain")).getTeamcopyId();  //队ID
        request["data"]["user_id"] = user_id;       //用户id
        
        _root.NetProxyInc.send_to_socket_php(request, true);

        // The clicked row has already hidden itself, so repositioning the grid closes the gap.
        Viewer.Grid.repositionNow = true;                   //更新reposition
    }

    //雇佣按钮
    public void hireClick(string user_id)
    {
        user_id_temp = user_id;
        
        Transform instObj = UnityEngine.Object.Instantiate(Viewer.TipsPanel) as Transform;
        instObj.parent = SceneConfig.instance().NGUIRoot;
        instObj.localScale = new Vector3(1, 1, 1);
        instObj.localPosition = new Vector3(0, 0, 0);

        TipPanel tipPanel = instObj.GetComponent<TipPanel>();
        tipPanel.confirm = new TipPanel.ConfirmCallBack(on_hire_confirm_Click);
        tipPanel.init("雇佣玩家", "雇佣玩家需要花费1W金币，确定要雇佣玩家吗？");


        // The row hides itself as soon as hire is clicked, so the grid is repositioned now and not
        // on confirm.
        Viewer.Grid.repositionNow = true;                   //更新reposition
    }

    //on_hire_click 确定
    void on_hire_confirm_Click()
    {
       
            JSONNode request = new JSONClass();
            request["code"] = "43-18";
            request["data"] = new JSONClass();
            request["data"]["team_copy_team_id"] = ((M_GuildCopyPoint)_root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain")).getTeamcopyId();  //队ID
            request["data"]["user_id"] = user_id_temp;       //用户id
            _root.NetProxyInc.send_to_socket_php(request, true);
       

      
        
    }
    #endregion



    //隐藏ItemList
    private void hidderItemList()
    {
        foreach (C_GuildCopyInvitationItem item in itemList)
        {
            item.Viewer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化列表的行数
    ///  非第一次调用,清空列表的内容复用列表
    /// </summary>
    /// <param name="palyerData"></param>
    public void initData(JSONArray palyerData)
    {
        // Every row is hidden first, so rows past the new count stay hidden. For example, with 5
        // existing rows and 3 entries, rows 0–2 are reactivated and rows 3–4 stay hidden. With 7
        // entries, rows 5–6 are instantiated and appended.
        hidderItemList();

        int itemListCount = itemList.Count;
        int initNum = itemNum = palyerData.Count;

        C_GuildCopyInvitationItem inItem;

        Transform instObj;
        Transform gridTrans = Viewer.Grid.transform;
        for (int i = 0; i < initNum; i++)
        {
            if (i < itemListCount)
            {
                inItem = itemList[i];
                inItem.Viewer.gameObject.SetActive(true);
            }
            else
            {
                instObj = UnityEngine.Object.Instantiate(Viewer.InvitationItem) as Transform;
                instObj.parent = gridTrans;
                instObj.localScale = UnityEngine.Vector3.one;
                instObj.name = i.ToString();
                inItem = new C_GuildCopyInvitationItem();
                inItem.Build(instObj.gameObject, transform);
                itemList.Add(inItem);
            }

            // Rebinds each row, reused or new, to its entry, which also replaces the user id
            // stored in the row.
            inItem.Modeler.initData(palyerData[i]);

        }

        Viewer.Grid.repositionNow = true;
    }

    public void Destroy()
    {

    }


}
