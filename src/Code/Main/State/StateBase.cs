/*
 * Base for the MainCore states: every hook is empty, so a state overrides only the events it
 * handles, and change hands the next state type to _parent. The two helpers wrap the main server
 * exchange: a GET to MainServerURL plus the path, with the packed code as query, and a JSON reply
 * where code 0 means success.
 */
using UnityEngine;
using SimpleJSON;

public class StateBase : MonoBehaviour
{
	public MainCore _root;
	public MainCore _parent;

	//转换状态
	public virtual void change(System.Type _SM)
	{
		_parent.create_sm(_SM);
	}

	public virtual void create()
	{

	}

	public virtual void run()
	{

	}

	public virtual void event_in(EventData _ED)
	{

	}

	public virtual void http_response(EventData _ED)
	{

	}

	public virtual void file_response(EventData _ED)
	{

	}

	public virtual void socket_connected()
	{

	}

	public virtual void socket_disconnect()
	{

	}

	public virtual void socket_in(string _Head, string _Data)
	{

	}

	public virtual void on_wait_frame_end_callback()
	{

	}

	public virtual void on_wait_second_callback()
	{

	}

	//主服务器应答；拒绝时表单步骤只提示，其它步骤显示登录错误，返回 null
	public JSONNode main_server_response(EventData _ED, bool _FormStep)
	{
		JSONNode _res = JSON.Parse(_ED.Data as string);
		int _code = _res["code"].AsInt;
		if (_code == 0)
		{
			return _res;
		}
		if (_FormStep)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_code));
		}
		else
		{
			_root.showLoginError(_code);
		}
		// Refusals are already reported by this point, so callers just stop on null.
		return null;
	}

	//主服务器请求
	public void main_server_request(string _Path, string _Code)
	{
		_root.NetProxyInc.http_request((string)_root.Config["MainServerURL"] + _Path + "?code=" + _Code);
	}
}
