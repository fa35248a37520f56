/*
 * run initialises MainCore, and each socket message is parsed and re-sent through EventCenter
 * under its head. Php_ heads hide the loading indicator first, and their _error replies also show
 * the sg_code tip or, for 1012 and 1013, a quick-buy panel.
 */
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
				int _code = _json["code"].AsInt;
				if (_code == 1012 || _code == 1013)
				{
					// 积分不足、声望不足：打开快捷购买
					_root.MVCManagerInc.add_control("C_NotEnoughTips", new C_NotEnoughTips());
					(_root.MVCManagerInc.get_model("C_NotEnoughTips") as M_NotEnoughTips).setItemId(_code);
				}
				else
				{
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_code));
				}
			}
		}
		// Error replies are forwarded too, synchronously.
		EventCenter.instance().send(this, _Head, _json);
	}
}
