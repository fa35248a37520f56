/*
 * Runs a chat panel with three message tabs (world, private, team) and a fourth feedback tab. init
 * wires the button clicks and server events, then requests the chat lists. Php_15_1 stores one
 * JSON array per chat tab and draws the current one, and Socket_15_2 appends pushed messages and
 * redraws. setTab swaps the tab visuals and either rebuilds the chat rows or opens the feedback
 * view. Feedback lists and submissions go over HTTP, and both come back through http_response.
 * Destroy must be paired with init to drop the event listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_Chat : ModelBase 
{
	public V_Chat Viewer;
	public C_Chat Controler;
    
    /// <summary>
    /// Index matches the chat tab number and the "type" field of each message; tab 3 has no entry
    /// because it is the feedback tab.
    /// </summary>
    private string[] tabTypeStr = new string[] {"world", "private", "team"};

    private int currentTab;    //当前分卡
    /// <summary>
    /// One array per chat tab, left unset until Php_15_1 fills it.
    /// </summary>
    private JSONArray[] chatList;

    private List<C_ChatItem> controlList;

    /// <summary>
    /// Tab waiting to be opened once the chat lists arrive; -1 means none is pending.
    /// </summary>
    private int tabTemp = -1;

    //意见反馈
    private int feedCurrentTab;  //当前分卡
    /// <summary>
    /// Index into feedTypeStr and Viewer.FeedType; as an int field it starts at 0, the first radio
    /// option.
    /// </summary>
    private int feedType;
    private string[] feedTypeStr = {"ask", "bug", "complaint", "advice"};
    private List<Transform> feedItemList = new List<Transform>();

    private string champion_team_id;
    private string champion_nickname;

    public void init()
    {
        currentTab = 0;
        feedCurrentTab = 0;
        chatList = new JSONArray[3];
        controlList = new List<C_ChatItem>();

        for (int i = 0; i < Viewer.TabBtns.Length; i++)
        {
            // The loop index travels as e.Data, so the handler knows which tab was clicked; the
            // feedback and type buttons below work the same way.
            Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this,null,i)));
        }

        for (int i = 0; i < Viewer.FeedTabBtn.Length; i++)
        {
            Viewer.FeedTabBtn[i].onClick.Add(new EventDelegate(this, "on_FeedTab_click", new EventData(this, null, i))); 
        }

        for (int i = 0; i < Viewer.FeedTypeBtn.Length; i++)
        {
            Viewer.FeedTypeBtn[i].onClick.Add(new EventDelegate(this, "on_FeedTypeBtn_click", new EventData(this, null, i)));
        }

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.SendBtn.onClick.Add(new EventDelegate(this, "on_SendBtn_click", new EventData(this, null)));

        Viewer.FeedSend.onClick.Add(new EventDelegate(this, "http_request_add", new EventData(this, null)));
        Viewer.FeedCloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));

        Viewer.FeedSuccessClose.onClick.Add(new EventDelegate(this, "on_feedsuccessClose_click", new EventData(this, null)));
        Viewer.FeedSuccessConfirm.onClick.Add(new EventDelegate(this, "on_feedsuccessClose_click", new EventData(this, null)));
        
        EventCenter.instance().asyn_add(this, "Php_15_1");
        EventCenter.instance().asyn_add(this, "Php_15_2");
        EventCenter.instance().asyn_add(this, "Socket_15_2");

        EventCenter.instance().add(this,"http_response");

        // Sent after every listener is registered, so the Php_15_1 reply has a handler to land on.
        get_chat_list();

    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_15_1");
        EventCenter.instance().remove(this, "Php_15_2");
        EventCenter.instance().remove(this, "Socket_15_2");

        EventCenter.instance().remove(this,"http_response");
    }

    private void get_chat_list()
    {
        JSONNode _info = new JSONClass();
        _info["code"] = "15-1";
        _info["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_info, true);
    }

    public void Php_15_1(EventData e)
    {
        JSONNode _content = ((JSONNode)e.Data)["content"];
        chatList[0] = _content["worldlist"] as JSONArray;
        chatList[1] = _content["privatelist"] as JSONArray;
        chatList[2] = _content["teamlist"] as JSONArray;
        champion_team_id = _content["champion_team_id"].Value;
        champion_nickname = _content["champion_nickname"].Value;

        // A tab requested through setTabTemp before the data arrived is opened now; otherwise the
        // current tab is simply redrawn.
        if (tabTemp != -1)
        {
            setTab(tabTemp);
        }
        else
        {
            setChatList();
        }
    }

    public void Php_15_2(EventData e)
    {
        // Clears the input only once the server answers the send request.
        Viewer.SendMsg.value = string.Empty;
    }

    public void Socket_15_2(EventData e)
    {
        JSONArray _list = ((JSONNode)e.Data)["content"] as JSONArray;

        int len = _list.Count;
        for (int i = 0; i < len; i++)
        {
            JSONNode rowInfo = _list[i];
            string type = (string)rowInfo["type"];
            // A message whose type matches none of the three strings is dropped.
            for (int j = 0; j < 3; j++)
            {
                if (type == tabTypeStr[j])
                {
                    chatList[j].Add(rowInfo);
                    // Each tab keeps at most 30 messages; for example, the 31st arrival removes
                    // index 0, the oldest.
                    if (chatList[j].Count > 30)
                    {
                        chatList[j].Remove(0);
                    }
                }
            }
        }
        // Redraws only when a chat tab is showing, even if the new message belongs to another chat
        // tab; the feedback tab (3) is left alone.
        if (currentTab < 3)
        {
            setChatList();
        }
    }

    //发送聊天
    public void on_SendBtn_click(EventData e)
    {
        // Players below level 10 cannot send, and empty messages are rejected.
        if (_root.UserInfo["level"].AsInt < 10)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10086));
            return;
        }
        if(string.IsNullOrEmpty(Viewer.SendMsg.value))
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10661));
            return;
        }

        JSONNode _info = new JSONClass();
        _info["code"] = "15-2";
        _info["data"] = new JSONClass();
        // The send area is hidden on the feedback tab, so currentTab is 0 to 2 here and indexes
        // tabTypeStr safely.
        _info["data"]["type"] = tabTypeStr[currentTab];
        _info["data"]["nickname"] = Viewer.SendName.value;
        _info["data"]["content"] = Viewer.SendMsg.value;
        _root.NetProxyInc.send_to_socket_php(_info, true);
    }

   

    /// <summary>
    /// Each row controller is destroyed before the list is emptied, so redraws do not pile up old
    /// rows.
    /// </summary>
    private void clearControlList()
    {
        int len = controlList.Count;
        for (int i = 0; i < len; i++)
        {
            C_ChatItem rowCtrl = controlList[i];
            rowCtrl.Destroy();
        }
        controlList.Clear();
    }

    private void setChatList()
    {
        clearControlList();

        JSONArray _chatlist = chatList[currentTab];
        int _length = _chatlist.Count;
        int user_id = _root.UserInfo["id"].AsInt;

        Transform _parentMc = Viewer.Scrollview.transform;
        // Rows stack downward from y = 280, each step being the height its row reports. For
        // example, heights 60 and 80 place rows at 280 and 220, and the next row at 140.
        int list_y = 280;

        for (int i = 0; i < _length; i++)
        {
            JSONNode _info = _chatlist[i];
            bool isUser = (_info["user_id"].AsInt == user_id);

            Transform itemMc;
            // The player's own messages use the right-hand prefab and everyone else's use the
            // left-hand one.
            if (isUser)
            {
                itemMc = Instantiate(Viewer.ChatItemRight) as Transform;
            }
            else
            {
                itemMc = Instantiate(Viewer.ChatItemLeft) as Transform;
            }
            itemMc.parent = _parentMc;
            itemMc.localPosition = new Vector3(0, (float)list_y, 0);
            itemMc.localScale = Vector3.one;

            C_ChatItem itemCtrl = new C_ChatItem();
            itemCtrl.Build(itemMc.gameObject, this.transform);
            // The row index i is passed along so a row can later call iconClick with its position
            // in the current tab's list.
            int _item_h = itemCtrl.Modeler.setInfo(_info, isUser, i, champion_team_id, champion_nickname);
            list_y -= _item_h;
            controlList.Add(itemCtrl);
        }
        Viewer.Scrollview.ResetPosition();
    }

    /// <summary>
    /// index is a position in the current tab's array as it was last drawn by setChatList.
    /// </summary>
    public void iconClick(int index)
    {
        C_IconInfo iconInfoCtrl = new C_IconInfo();
        _root.MVCManagerInc.add_control("C_IconInfo", iconInfoCtrl);

        JSONArray _chatInfo = chatList[currentTab];
        iconInfoCtrl.Modeler.setInfo(_chatInfo[index]["userinfo"]);
    }

   
    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_Chat");
    }


    public void on_TabBtn_click(EventData e)
    {
        // A manual tab choice cancels any pending tab, so a later Php_15_1 reply will not override
        // it.
        tabTemp = -1;
        int _tab = (int)e.Data;
        if (_tab != currentTab)
        {
            setTab(_tab);
        }
    }

    /// <summary>
    /// hadCreate set means the panel already has its data, so the tab switches at once; otherwise
    /// the switch waits for Php_15_1.
    /// </summary>
    public void setTabTemp(int tab, string privatechatName = "", bool hadCreate = false)
    {
        tabTemp = tab;

        Viewer.SendName.value = privatechatName;

        if (hadCreate)
        {
            setTab(tabTemp);
        }
    }

    private void setTab(int selectTab)
    {



        // The current tab holds the "selected" look. It is saved here, the current tab takes the
        // target's plain look, and then the target receives the saved look. For example, going
        // from 0 to 2 gives tab 0 the plain sprite of tab 2.
        UILabel.Effect _selectTabEffect = Viewer.TabLabels[currentTab].effectStyle;
        string _selectTabSprite = Viewer.TabSprites[currentTab].spriteName;
    
        Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[selectTab].spriteName;
        Viewer.TabLabels[currentTab].effectStyle = Viewer.TabLabels[selectTab].effectStyle;

        Viewer.TabObjs[currentTab].SetActive(false);
        currentTab = selectTab;
        Viewer.TabSprites[currentTab].spriteName = _selectTabSprite;
        Viewer.TabLabels[currentTab].effectStyle = _selectTabEffect;
        Viewer.TabObjs[currentTab].SetActive(true);

        // Tab 3 is feedback: chat rows are removed, the send area is hidden, and the view opens on
        // the submission form.
        if (currentTab == 3)
        {
            clearControlList();
            Viewer.SendObj.SetActive(false);
            setFeedTab(0);
        }
        else
        {
            setChatList();
            Viewer.SendObj.SetActive(true);
        }
    }

    public void on_FeedTab_click(EventData e)
    {
        int _feedTab = (int)e.Data;
        if (_feedTab != feedCurrentTab)
        {
            setFeedTab(_feedTab);
        }
    }

    private void setFeedTab(int selectTab)
    {
        // Same look swap as setTab, using label colours.
        Color _selectTabColor = Viewer.FeedTabLabel[feedCurrentTab].color;
        Viewer.FeedTabObjs[feedCurrentTab].SetActive(false);

        Viewer.FeedTabLabel[feedCurrentTab].color = Viewer.FeedTabLabel[selectTab].color;
        feedCurrentTab = selectTab;

        Viewer.FeedTabObjs[feedCurrentTab].SetActive(true);
        Viewer.FeedTabLabel[feedCurrentTab].color = _selectTabColor;

        // Feed tab 0 is the submission form; any other feed tab fetches the player's feedback list
        // from the server.
        if (selectTab == 0)
        {
            Viewer.FeedTab.localPosition = new Vector3(-195, 190, 0);
        }
        else
        {
            Viewer.FeedTab.localPosition = new Vector3(-50, 190, 0);
            http_request_list();
        }
    }

    public void on_FeedTypeBtn_click(EventData e)
    {
        int _feedType = (int)e.Data;
        if (_feedType != feedType)
        {
            Viewer.FeedType[feedType].spriteName = "radio_n";
            feedType = _feedType;
            Viewer.FeedType[feedType].spriteName = "radio_s";
        }
    }
    

    private void http_request_list()
    {
        // The reply comes back as the http_response event.
        string mUrl = _root.Config["MainServerURL"] + "feedback/list?code=" + _root.NetDataPackInc.main_server_feedback_list();
        _root.NetProxyInc.http_request(mUrl);
    }

    public void http_request_add(EventData e)
    {
        string _content = Viewer.InputContent.value;

        if (string.IsNullOrEmpty(_content))
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10661));
        }
        else
        {
            string _feedType = feedTypeStr[feedType];
            string mUrl = _root.Config["MainServerURL"] + "feedback/create?code=" + _root.NetDataPackInc.main_server_feedback_creat(_content, _feedType);
            _root.NetProxyInc.http_request(mUrl);
        }
    }

    public void http_response(EventData _ED)
    {
        JSONNode _backData = JSONNode.Parse(_ED.Data as string);
        int _code = _backData["code"].AsInt;
        if (_code == 0)
        {
            // One handler serves both create and list requests; which one is assumed depends on
            // the feed tab open when the reply arrives.
            if (feedCurrentTab == 0)
            {
                Viewer.FeedSuccessObj.SetActive(true);
                Viewer.InputContent.value = string.Empty;
            }
            else
            {
                setFeedItems(_backData["content"]["feedbacklist"] as JSONArray);
            }
        }
        else
        {
            // A nonzero code is also used as the id of the error text that is shown.
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_code));
        }
    }

    public void on_feedsuccessClose_click(EventData e)
    {
        Viewer.FeedSuccessObj.SetActive(false);
    }

    private void setFeedItems(JSONArray feedlist)
    {
        for (int i = 0; i < feedItemList.Count; i++)
        {
            GameObject.Destroy(feedItemList[i].gameObject);
        }
        feedItemList.Clear();

        int len = feedlist.Count;
        // Each feedback produces two entries: the player's question under their nickname, then the
        // reply under a fixed title.
        string username = _root.UserInfo["nickname"];
        string replyName = _root.getLanguageByCode(10087);
        string noAnswer = _root.getLanguageByCode(10088);
        string replyContent;

        Transform _parentMc = Viewer.FeedScrollview.transform;
        int _offset_y = 0;

        for (int i = 0; i < len; i++)
        {
            _offset_y -= createFeedItem(_parentMc, _offset_y, username, feedlist[i]["content"]);

            replyContent = feedlist[i]["reply"];
            // An empty or absent reply is shown as the "no answer" text.
            if (replyContent == null || replyContent == string.Empty)
            {
                replyContent = noAnswer;
            }

            // The offset drops by each entry's returned height. For example, a 30-high body gives
            // a 40-high background and returns 80, so the next entry sits at -80.
            _offset_y -= createFeedItem(_parentMc, _offset_y, replyName, replyContent);
        }
        Viewer.FeedScrollview.ResetPosition();
    }

    private int createFeedItem(Transform parentMc, int _offset_y, string title, string content)
    {
        Transform itemMc = Instantiate(Viewer.FeedItem) as Transform;
        // Recorded so the next setFeedItems call destroys this entry.
        feedItemList.Add(itemMc);
        itemMc.parent = parentMc;
        itemMc.localPosition = new Vector3(0, (float)_offset_y, 0);
        itemMc.localScale = Vector3.one;

        FeedQuestItem item = itemMc.GetComponent("FeedQuestItem") as FeedQuestItem;
        int _item_h = item.setInfo(title, content);

        return _item_h;
    }

}
