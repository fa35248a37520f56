/*
 * Shows the loading screen and starts the area socket connection. On connect it hides loading and
 * switches to StateGame; on disconnect it only hides loading and stays in this state.
 */
using UnityEngine;

/**
 * 连接分区服务器（断线重连也从这里开始）
 **/
public class StateAreaSocketConnect : StateBase
{
	public override void run()
	{
		SceneConfig.instance().show_loading();
		_root.NetProxyInc.start_socket_connect();
	}

	public override void socket_connected()
	{
		SceneConfig.instance().hide_loading();
		change(typeof(StateGame));
	}

	public override void socket_disconnect()
	{
		SceneConfig.instance().hide_loading();
	}
}
