/*
 * Drives the popup for another player: setInfo stores the user id and nickname, and the buttons
 * send requests with codes 14-2, 14-4, 21-3 and 18-20 through NetProxyInc. init subscribes to the
 * matching Php_ handlers on EventCenter, which show a tip or open a view. Destroy removes exactly
 * those four subscriptions, so the two lists must be kept in step. setInfo has to run before a
 * button is used, since the requests read user_id and name.
 */
using UnityEngine;
using SimpleJSON;

public class M_IconInfo : ModelBase 
{
    public V_IconInfo Viewer;
    public C_IconInfo Controler;

    private int user_id;
    private string name;

    /// <summary>
    /// Set only when this popup requests 18-20, so an 18-20 reply it did not ask for is ignored; it
    /// is cleared on the first reply handled.
    /// </summary>
    private bool viewOtherSquadListen = false;

    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_18_20");
        EventCenter.instance().asyn_add(this, "Php_14_2");
        EventCenter.instance().asyn_add(this, "Php_14_4");
        EventCenter.instance().asyn_add(this, "Php_21_3");

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));

        Viewer.CheckInfoBtn.onClick.Add(new EventDelegate(this, "on_CheckInfoBtn_click", new EventData(this, null)));
        Viewer.AddFriendBtn.onClick.Add(new EventDelegate(this, "on_AddFriendBtn_click", new EventData(this, null)));
        Viewer.ChatBtn.onClick.Add(new EventDelegate(this, "on_ChatBtn_click", new EventData(this, null)));
        Viewer.AddBlackBtn.onClick.Add(new EventDelegate(this, "on_AddBlackBtn_click", new EventData(this, null)));
        Viewer.LeaverMsgBtn.onClick.Add(new EventDelegate(this, "on_LeaverMsgBtn_click", new EventData(this, null)));
        Viewer.LeaveMsgCloseBtn.onClick.Add(new EventDelegate(this, "on_LeaverMsgClose_click", new EventData(this, null)));
        Viewer.LeaveMsgClose1Btn.onClick.Add(new EventDelegate(this, "on_LeaverMsgClose_click", new EventData(this, null)));
        Viewer.LeaveMsgSendBtn.onClick.Add(new EventDelegate(this, "on_LeaveMsgSendBtn_click", new EventData(this, null)));

    }

    /// <summary>
    /// Removes the same four subscriptions init adds; C_IconInfo.Destroy calls this before the base
    /// teardown.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_18_20");
        EventCenter.instance().remove(this, "Php_14_2");
        EventCenter.instance().remove(this, "Php_14_4");
        EventCenter.instance().remove(this, "Php_21_3");
    }

    public void on_CloseBtn_click(EventData e)
    {
        // CloseBtn and BackBtn both land here.
        _root.MVCManagerInc.del_control("C_IconInfo");
    }

    //添加好友
    public void on_AddFriendBtn_click(EventData e)
    {
        JSONNode _info = new JSONClass();
        _info["code"] = "14-2";
        _info["data"] = new JSONClass();
        // friend_user_id is the player set by setInfo; the request text comes from language code
        // 10089.
        _info["data"]["friend_user_id"].AsInt = user_id;
        _info["data"]["content"] = _root.getLanguageByCode(10089); ;
        _root.NetProxyInc.send_to_socket_php(_info, true);
    }

    public void Php_14_2(EventData e)
    {
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10090));
    }

    public void on_ChatBtn_click(EventData e)
    {
        // With no chat model, a new chat control is opened first; either way tab 1 is set to this
        // player's name, passing true only when the chat already existed, and then this popup is
        // removed.
        M_Chat chatModel = _root.MVCManagerInc.get_model("C_Chat") as M_Chat;
        if (chatModel == null)
        {
            C_Chat chatCtrl = new C_Chat();
            _root.MVCManagerInc.add_control("C_Chat", chatCtrl);
            chatCtrl.Modeler.setTabTemp(1, name);
        }
        else
        {
            chatModel.setTabTemp(1, name, true);
        }
        _root.MVCManagerInc.del_control("C_IconInfo");
    }

    public void on_AddBlackBtn_click(EventData e)
    {
        JSONNode _info = new JSONClass();
        _info["code"] = "14-4";
        _info["data"] = new JSONClass();
        // The block request reuses the friend_user_id key.
        _info["data"]["friend_user_id"].AsInt = user_id;
        _root.NetProxyInc.send_to_socket_php(_info, true);
    }

    public void Php_14_4(EventData e)
    {
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10091));
    }

    public void on_LeaverMsgBtn_click(EventData e)
    {
        Viewer.LeaveMsgObj.SetActive(true);
    }

    /// <summary>
    /// Hides the message panel and clears the input so it reopens empty; also run after a
    /// successful send.
    /// </summary>
    public void on_LeaverMsgClose_click(EventData e)
    {
        Viewer.LeaveMsgObj.SetActive(false);
        Viewer.LeaveMsgInput.value = string.Empty;
    }

    public void on_LeaveMsgSendBtn_click(EventData e)
    {
        string _content = Viewer.LeaveMsgInput.value;
        // Only the exact empty string is rejected here, with a tip and no request.
        if (_content == string.Empty)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10092)); 
            return;
        }

        JSONNode _info = new JSONClass();
        _info["code"] = "21-3";
        _info["data"] = new JSONClass();
        // Addressed to user_id with a title from language code 10093 and the typed text as
        // content.
        _info["data"]["user_id"].AsInt = (int)user_id;
        _info["data"]["title"] = _root.getLanguageByCode(10093);
        _info["data"]["content"] = _content;
        _root.NetProxyInc.send_to_socket_php(_info, true);
    }

    public void Php_21_3(EventData e)
    {
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10094));
        // null is passed because this handler never reads its argument.
        on_LeaverMsgClose_click(null);
    }

    //查看玩家技能＋属性
    private void on_CheckInfoBtn_click()
    {
        // The flag is raised before sending so that the reply handler accepts the next 18-20
        // response.
        viewOtherSquadListen = true;
        JSONNode _info = new JSONClass();
        _info["code"] = "18-20";
        _info["data"] = new JSONClass();
        _info["data"]["user_id"] = user_id.ToString();
        _root.NetProxyInc.send_to_socket_php(_info, true);
    }

    private void Php_18_20(EventData _v)
    {
        if (!viewOtherSquadListen)
        {
            return;
        }

        viewOtherSquadListen = false;

        C_Squad squadCtrl = new C_Squad();
        // Builds the other player's squad view, fills it from the reply data and gives it an empty
        // close callback.
        squadCtrl.BuildViewOtherSquad();
        squadCtrl.ViewOtherModeler.initData(_v.Data as JSONNode);
        squadCtrl.ViewOtherModeler.confirm = onVieweOtherSquadClose;
    }


    private void onVieweOtherSquadClose()
    {

    }

    /// <summary>
    /// Reads user_id, nickname, gender, headpic, color, level and strength from info; gender picks
    /// the name colour prefix and color picks the icon background.
    /// </summary>
    public void setInfo(JSONNode info)
    {
        user_id = info["user_id"].AsInt;
        name = (string)info["nickname"];
        int _gender = info["gender"].AsInt;

        Viewer.Icon.spriteName = info["headpic"].Value;

        int bg_color = info["color"].AsInt;
        Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(bg_color);
        Viewer.Name.text = HeroUtil.getUserNameColor(_gender) + name;
        Viewer.Level.text = (string)info["level"];
        Viewer.Power.text = (string)info["strength"];
    }

}
