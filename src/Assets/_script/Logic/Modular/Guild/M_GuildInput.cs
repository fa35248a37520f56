/*
 * A text-input dialog whose action depends on the markTag stored by setInfo. Tags 1 and 2 send the
 * first field as the new notice or intro with codes 36-21 or 36-20. Tag 4 checks that the second
 * and third fields match, then sends the old and new password with code 36-23. Tags 3 and 5 pass
 * the first field to the confirm callback and close. init subscribes to the three reply events and
 * wires the buttons, and Destroy removes the same three subscriptions.
 */
using SimpleJSON;

public class M_GuildInput : ModelBase
{	
	public C_GuildInput Controler;
	public V_GuildInput Viewer;
    //1 团队公告 2 团队简介 3 其他 4 修改密码
    private int markTag;
    public ConfirmCallBack confirm;


	public M_GuildInput()
	{
	}

	public void init()
	{
        // Each subscription names a handler method below, so the names must match those methods.
        EventCenter.instance().asyn_add(this, "Php_36_21");
        EventCenter.instance().asyn_add(this, "Php_36_20");
        EventCenter.instance().asyn_add(this, "Php_36_23");
        //关闭
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        //确定
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_confirm_click", new EventData(this, null)));
        //取消
        Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
	}

	/// <summary>
	/// Closes by deleting the controller under its own name. The reply handlers also call this.
	/// </summary>
	private void on_close_click()
	{
        _root.MVCManagerInc.del_control(Controler.name);
	}

	private void on_confirm_click()
	{
        JSONNode json = new JSONClass();
        if (markTag == 1)
        {
            //修改团队公告
            json["code"] = "36-21";
            json["data"] = new JSONClass();
            json["data"]["content"] = Viewer.Input[0].value;
        } else if(markTag == 2)
        {
            //修改团队简介
            json["code"] = "36-20";
            json["data"] = new JSONClass();
            json["data"]["content"] = Viewer.Input[0].value;
        } else if(markTag == 3)
        {
            // The callback is optional, and the dialog closes either way.
            if(confirm != null)
            {
                confirm(Viewer.Input[0].value);
            }
            _root.MVCManagerInc.del_control(Controler.name);
        }else if(markTag == 4)
        {
            string pwd = Viewer.Input[1].value;
            string conPwd = Viewer.Input[2].value;
            // For example, "abc" against "abd" shows a tip and returns without sending, leaving
            // the dialog open.
            if (pwd != conPwd)
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10229));
                return;
            }
            //修改团队管理权限密码
            json["code"] = "36-23";
            json["data"] = new JSONClass();
            json["data"]["oldpassword"] = Viewer.Input[0].value;
            json["data"]["newpassword"] = Viewer.Input[1].value;
        }else if(markTag == 5)
        {
            if(confirm != null)
            {
                confirm(Viewer.Input[0].value);
            }
            _root.MVCManagerInc.del_control(Controler.name);
        }
        // Tags 3 and 5 have already closed the dialog, so nothing is sent for them.
        if (markTag != 5 && markTag != 3)
        {
            _root.NetProxyInc.send_to_socket_php(json, true);
        }
       
    }

    private void Php_36_21(EventData _v)
    {
        // Only code 0 counts as success here.
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode c = (_v.Data as JSONNode)["content"];
            _root.GuildInfo["teaminfo"] = c["teaminfo"];   // 团队信息
            (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refreshteaminfo(c["teaminfo"]);
        }
        // The dialog closes whatever code comes back.
        on_close_click();

    }

    private void Php_36_20(EventData _v)
    {
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode c = (_v.Data as JSONNode)["content"];
            _root.GuildInfo["teaminfo"] = c["teaminfo"];   // 团队信息
            // Unlike the notice reply, this only shows a tip and does not refresh the main model.
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10230));
        }
        on_close_click();

    }

    public void Php_36_23(EventData _v)
    {
        int code = (_v.Data as JSONNode)["code"].AsInt;
        // On a non-zero code the dialog stays open.
        if(code == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10231));
            on_close_click();
        }
    }

	/// <summary>
	/// For tags 1 and 2, _notice prefills the first field and the title is set. Other tags only
	/// store markTag.
	/// </summary>
	public void setInfo(string _notice, int _markTag)
	{
        markTag = _markTag;
        if (markTag == 1)
        {
            //修改团队公告
            Viewer.Title.text = _root.getLanguageByCode(10232);
            Viewer.Input[0].value = _notice;
        }
        else if (markTag == 2)
        {
            //修改团队简介
            Viewer.Title.text = _root.getLanguageByCode(10233);
            Viewer.Input[0].value = _notice;
               
        }
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_36_21");
        EventCenter.instance().remove(this, "Php_36_20");
        EventCenter.instance().remove(this, "Php_36_23");
    }
    /// <summary>
    /// Used by tags 3 and 5, and receives the first field's text.
    /// </summary>
    public delegate void ConfirmCallBack(string value);
}
