/*
 * Drives the victory panel shown after a grab fight. init routes each button's click to on_click
 * by name and subscribes to the 18-20 reply and error events, and getFileContent pulls the
 * selected point's data from the battle proxy model. FriendTeam requests the sender's squad while
 * hiding the battle control and this panel. The reply opens a squad view whose confirm restores
 * both, and an error restores them at once. viewOtherSquadListen limits handling to requests made
 * here.
 */
using UnityEngine;
using SimpleJSON;

public class M_GrabFightWin : ModelBase
{
    public V_GrabFightWin Viewer;
    public C_GrabFightWin Controler;

	public void init ()
    {
        // Each EventData name is the switch key in on_click and must match a case label.
        Viewer.FriendTeam.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "FriendTeam")));
        Viewer.Replay.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Replay")));
        Viewer.Report.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Report")));
        Viewer.Comfirm.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Comfirm")));

        EventCenter.instance().asyn_add(this, "Php_18_20");
        EventCenter.instance().asyn_add(this, "Php_18_20_error");
	}

    JSONNode SelectPointData;
    int user_id;
    public void getFileContent(JSONNode data)
	{
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;

        SetInfo();
	}

    public void SetInfo()
	{
        // A missing send_user_id reads as 0.
        user_id = SelectPointData["send_user_id"].AsInt;
        // Sender id 900001 disables the friend-team button and tints it blue.
        if (user_id == 900001)
        {
            UIButton btn = Viewer.FriendTeam.GetComponent("UIButton") as UIButton;
            UISprite sp = Viewer.FriendTeam.GetComponent("UISprite") as UISprite;
            btn.enabled = false;
            sp.color = new Color(0, 0, 1);
        }
	}

    public void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "FriendTeam":
                // Both 0 and 900001 are refused here, so no request goes out for them even if the
                // button were enabled.
                if (this.user_id > 0 && this.user_id != 900001)
				{
					checkInfo();
					_root.MVCManagerInc.hide_control("C_Battle");
					Viewer.Self.SetActive(false);
				}
                break;
            case "Replay":
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
                break;
            case "Report":
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
                break;
            case "Comfirm":
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                SceneConfig.instance().PlayMainAudio();
                break;
        }
    }
	
	private bool viewOtherSquadListen;
	private void checkInfo()
    {
		// Set before sending so only this request's reply or error is handled.
		viewOtherSquadListen = true;
		JSONNode mytemp = new JSONClass ();
        mytemp["code"] = "18-20";
        mytemp["data"] = new JSONClass ();
        mytemp["data"]["user_id"]=""+user_id;
        _root.NetProxyInc.send_to_socket_php (mytemp, true);
	}
	
	public void Php_18_20(EventData e)
    {
		// Ignores replies not requested here, and clearing the flag makes a repeat reply a no-op.
		if(! viewOtherSquadListen) 
			return;
		viewOtherSquadListen = false;
		C_Squad c_squad=new C_Squad();
		c_squad.BuildViewOtherSquad();
		c_squad.ViewOtherModeler.initData(e.Data as JSONNode);
		// Confirming the squad view brings back a new battle control and this panel.
		c_squad.ViewOtherModeler.confirm=onViewOtherSquadClose;
	}
	private void onViewOtherSquadClose()
	{
		C_Battle C_BattleController = new C_Battle();
        _root.MVCManagerInc.add_control("C_Battle", C_BattleController);
        Viewer.Self.SetActive(true);
	}
       
	public void Php_18_20_error(EventData e) {
		if(! viewOtherSquadListen) 
			return;
		viewOtherSquadListen = false;
		// A failed request restores the battle view and panel immediately.
		onViewOtherSquadClose();
	
	}

	/// <summary>
	/// Removes the reply subscription when the panel is torn down.
	/// </summary>
	public void Destroy () {
		EventCenter.instance().remove(this, "Php_18_20");
	}
	
}
