/*
 * Drives server selection. run asks for the area list, and step records which request is pending
 * so http_response knows which answer it is reading. A list answer is stored and forwarded to
 * C_Login. A register answer stores the new user id and logs in. A login answer stores the area
 * server URL, closes the login screens and changes to the socket-connect state. Choosing a role,
 * the last login or registration each end in login_area.
 */
using UnityEngine;
using SimpleJSON;

/**
 * 选服：服务器列表、选择角色、创建角色、登录分区
 **/
public class StateAreaList : StateBase
{
	private string step;
	private JSONNode areaList;

	public override void run()
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
		step = "list";
		main_server_request("area/list", _root.NetDataPackInc.main_server_get_area_list());
	}

	public override void http_response(EventData _ED)
	{
		// A null answer stops here and keeps the current step.
		JSONNode _res = main_server_response(_ED, step == "register");
		if ((object)_res == null)
		{
			return;
		}
		switch (step)
		{
		case "list":
			areaList = _res["content"]["arealist"];
			_root.MVCManagerInc.send("C_Login", "msg_area_data", _res);
			break;
		case "register":
			_root.Config["UserId"] = _res["content"]["id"].Value;
			TGameSDK.isNewRole = true;
			_root.MVCManagerInc.del_control("C_CreatRole");
			login_area();
			break;
		case "login":
			_root.Config["AreaServerURL"] = _res["content"]["areaserverurl"].Value;
			_root.MVCManagerInc.del_control("C_Login");
			_root.MVCManagerInc.del_control("C_BackGround");
			change(typeof(StateAreaSocketConnect));
			break;
		}
	}

	//选择角色（或有角色的分区）
	public void login_select_area(JSONNode _Data)
	{
		// Input with a non-empty userlist is an area, and its first role is chosen. Otherwise the
		// input is a role, and areaList (set by the list answer) is searched for its id. A role
		// that is not found does nothing.
		if ((object)_Data["userlist"] != null && _Data["userlist"].Count > 0)
		{
			select_area(_Data);
			select_user(_Data["userlist"][0]);
			return;
		}
		for (int i = 0; i < areaList.Count; i++)
		{
			for (int j = 0; j < areaList[i]["userlist"].Count; j++)
			{
				if (areaList[i]["userlist"][j]["id"].Value == _Data["id"].Value)
				{
					select_area(areaList[i]);
					select_user(areaList[i]["userlist"][j]);
					return;
				}
			}
		}
	}

	//上次登录的角色
	public void login_last(JSONNode _Data)
	{
		// Only an id is set, so login_select_area takes the search path.
		JSONNode _User = new JSONClass();
		_User["id"] = _Data["user_id"].Value;
		login_select_area(_User);
	}

	//创建角色：先选分区，再提交昵称
	public void register(object _Data)
	{
		// Called twice: first with an area node, which opens the role-creation screen; then with
		// the nickname string, which sends the register request.
		if (_Data is JSONNode)
		{
			select_area(_Data as JSONNode);
			_root.MVCManagerInc.add_control("C_CreatRole", new C_CreatRole());
			return;
		}
		_root.Config["NickName"] = _Data as string;
		step = "register";
		main_server_request("area/register", _root.NetDataPackInc.main_server_register_area());
	}

	void select_area(JSONNode _Area)
	{
		_root.Config["AreaId"] = _Area["id"].Value;
		_root.Config["AreaName"] = _Area["name"].Value;
	}

	/// <summary>
	/// Stores the role, then logs in with the area chosen earlier.
	/// </summary>
	void select_user(JSONNode _User)
	{
		_root.Config["UserId"] = _User["id"].Value;
		_root.Config["NickName"] = _User["nickname"].Value;
		_root.Config["Gender"] = _User["gender"].Value;
		login_area();
	}

	void login_area()
	{
		step = "login";
		main_server_request("area/login", _root.NetDataPackInc.main_server_login_area());
	}
}
