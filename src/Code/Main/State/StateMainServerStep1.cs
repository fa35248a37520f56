/*
 * Runs the main server handshake as a chain of HTTP requests, and step names the pending one so
 * http_response knows how to read each reply. The order is init, then an optional data update
 * finished through event_in, login, an optional invite-code form, deviceinfo, and then the area
 * list state. A forced update or maintenance ends the chain with no further request.
 */
using UnityEngine;
using SimpleJSON;

/**
 * 主服务器握手：版本检查、数据更新、SDK登录、账号验证、邀请码
 **/
public class StateMainServerStep1 : StateBase
{
	private string step;

	public override void run()
	{
		step = "init";
		main_server_request("user/init", _root.NetDataPackInc.main_server_step_1());
	}

	public override void http_response(EventData _ED)
	{
		// Only the invite-code step is a form, so a refused code shows a tip and leaves the panel
		// open for another try.
		JSONNode _res = main_server_response(_ED, step == "beatcode");
		if ((object)_res == null)
		{
			return;
		}
		JSONNode _content = _res["content"];
		switch (step)
		{
		case "init":
			check_version(_content);
			break;
		case "login":
			_root.Config["AccountId"] = _content["account_id"].Value;
			_root.Config["SessionId"] = _content["sessionid"].Value;
			if (_content["beatcode"].AsBool)
			{
				step = "beatcode";
				_root.MVCManagerInc.add_control("C_InviteCode", new C_InviteCode());
			}
			else
			{
				device_info();
			}
			break;
		case "beatcode":
			_root.MVCManagerInc.del_control("C_InviteCode");
			device_info();
			break;
		case "deviceinfo":
			change(typeof(StateAreaList));
			break;
		}
	}

	void check_version(JSONNode _content)
	{
		if (_content["update"].Value != string.Empty)
		{
			C_CommonTipsPanel _ctrl = new C_CommonTipsPanel();
			_root.MVCManagerInc.add_control("C_CommonTipsPanel", _ctrl);
			_ctrl.Modeler.setState(M_CommonTipsPanel.PanelType.Upgrade);
			_ctrl.Modeler.setTips(_root.getLanguageByCode(10077));
			_ctrl.Modeler.setUrl(_content["update"].Value);
		}
		else if (_content["maintenance"].Value != string.Empty)
		{
			_root.showMaintenance(_content["maintenance"].Value);
		}
		else if (_content["dataversion"].AsInt > SceneConfig.instance().getDataVersion())
		{
			step = "data";
			_root.loadFromServer(_content["dataversion"].AsInt, _content["dataurl"].Value);
		}
		else
		{
			sdk_login();
		}
	}

	//数据库更新完成
	public override void event_in(EventData _ED)
	{
		// Events that arrive during any other step are ignored.
		if (step == "data")
		{
			sdk_login();
		}
	}

	void sdk_login()
	{
		TGameSDK.login();
		step = "login";
		main_server_request("user/login", _root.NetDataPackInc.main_server_step_2());
	}

	void device_info()
	{
		step = "deviceinfo";
		main_server_request("user/deviceinfo", _root.NetDataPackInc.main_server_deviceinfo());
	}

	//邀请码
	public void http_request(string _Code)
	{
		// Its reply is handled in the beatcode case, which closes the form.
		main_server_request("user/beatcode", _root.NetDataPackInc.main_server_beatcode(_Code));
	}
}
