using UnityEngine;
using SimpleJSON;

/**
 * 游戏中：初始化游戏数据，把分区服务器的消息转成事件（Php_X_Y、Php_X_Y_error、Socket_X_Y）
 **/
public class StateGame : StateBase
{
	public override void run()
	{
		_root.init();
	}

	public override void socket_in(string _Head, string _Data)
	{
		JSONNode _json = JSON.Parse(_Data);
		if (_Head.StartsWith("Php_"))
		{
			SceneConfig.instance().hide_loading();
			if (_Head.EndsWith("_error"))
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_json["code"].AsInt));
			}
		}
		EventCenter.instance().send(this, _Head, _json);
	}
}
