/*
 * Loads Config.json and then MVCConfig.json from StreamingAssets; file_response tells the two
 * replies apart by whether Config is still null, then starts the main server handshake.
 */
using UnityEngine;
using SimpleJSON;

/**
 * 启动：读取配置文件和MVC配置文件
 **/
public class StateStart : StateBase
{
	public override void run()
	{
		_root.NetProxyInc.file_load(Application.streamingAssetsPath + "/Config.json");
	}

	public override void file_response(EventData _ED)
	{
		if ((object)_root.Config == null)
		{
			_root.Config = JSON.Parse(_ED.Data as string);
			_root.NetProxyInc.file_load(Application.streamingAssetsPath + "/MVCConfig.json");
		}
		else
		{
			_root.MVCConfig = JSON.Parse(_ED.Data as string);
			change(typeof(StateMainServerStep1));
		}
	}
}
