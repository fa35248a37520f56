/*
 * Backs the post-battle victory screen with four buttons, of which only friend team and confirm
 * act. After getFileContent caches the sender id and mineral flag from the battle proxy's selected
 * point, friend team sends an 18-20 request and hides the battle control and this view. The reply
 * opens the other-squad viewer, and closing it or an error rebuilds the battle control. A flag
 * ties each reply to one request.
 */
using SimpleJSON;
public class M_CheckPvPWin : ModelBase
{
	//查看战斗胜利界面
	public V_CheckPvPWin Viewer;
	public C_CheckPvPWin Controler;
	private JSONNode SelectPointData;
	/// <summary>
	/// Must be above zero for friend team to send a request.
	/// </summary>
	private int user_id;
	private int IsMinera;
	/// <summary>
	/// Set by checkInfo and cleared by the first matching reply or error, which keeps stray 18-20
	/// events from opening a viewer.
	/// </summary>
	private bool viewOtherSquadListen;

	public void init()
	{
		Viewer.FriendTeam.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "FriendTeam")));
		Viewer.Replay.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "Replay")));
		Viewer.Report.onClick.Add(new EventDelegate(this,"on_click",new EventData(this, "Report")));
		Viewer.Comfirm.onClick.Add(new EventDelegate(this,"on_click",new EventData(this, "Comfirm")));

		EventCenter.instance().asyn_add(this,"Php_18_20");
		EventCenter.instance().asyn_add(this,"Php_18_20_error");
	}
	public void getFileContent(JSONNode data)
	{
		// Reads the battle proxy model rather than the data argument.
		SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
		SetInfo();
	}
	public void SetInfo()
	{
		user_id = SelectPointData["send_user_id"].AsInt;
		IsMinera = SelectPointData["IsMinera"].AsInt;
	}
	public void on_click(EventData e)
	{
		switch (e.Name) 
		{
		case "FriendTeam":
			if(user_id > 0)	//要進來的時侯，在戰鬥那邊，檢查隱藏
			{
				checkInfo();
				_root.MVCManagerInc.hide_control("C_Battle");
				Viewer.Self.SetActive(false);
			}
			break;
		case "Replay":
			break;
		case "Report":
			break;
		case "Comfirm":
			// For example, a flag of 1 opens MineralMail, and a flag of 2 opens nothing but still
			// plays the main audio.
			if(IsMinera==0)
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
			}
			else if(IsMinera==1)
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralMail"]);
			}
			SceneConfig.instance().PlayMainAudio();
			break;
		}
	}
	
	private void checkInfo()
	{
		viewOtherSquadListen = true;
		JSONNode _data = new JSONClass();
		_data["code"] = "18-20";
		_data["data"] = new JSONClass();
		_data["data"]["user_id"] = user_id + string.Empty;
		_root.NetProxyInc.send_to_socket_php(_data,true);
	}
	public void Php_18_20(EventData e)	//胖服务器 返回 好友出战队伍
	{
		if(!viewOtherSquadListen)
		{
			return;
		}
		// Cleared before building the viewer so that a second reply cannot open another one.
		viewOtherSquadListen = false;
		C_Squad control = new C_Squad();
		control.BuildViewOtherSquad();
		control.ViewOtherModeler.initData(e.Data as JSONNode);
		control.ViewOtherModeler.confirm = onViewOtherSquadClose;	
	}
	public void Php_18_20_error(EventData e)	//胖服务器 返回 好友出战队伍 error
	{
		if(!viewOtherSquadListen)
		{
			return;
		}
		viewOtherSquadListen = false;
		// On error the battle control and this view are restored straight away.
		onViewOtherSquadClose();
		
	}
	private void onViewOtherSquadClose()
	{
		C_Battle control = new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle", control);
		Viewer.Self.SetActive(true);
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_20");
	}
}
