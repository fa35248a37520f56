/*
 * Fills one reward-ranking row with the nickname and with i as the rank, unchanged, and keeps the
 * entry's id. A click on share sends request "46-7" with that id as user_id. init must run before
 * any click, because it registers the handler and sets userId.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangFightRewardItem : ModelBase
{

	public V_GangFightRewardItem Viewer;
	public C_GangFightRewardItem Controller;
	
	
	private string userId;
	
	public M_GangFightRewardItem()
	{
		
	}
	
	public void init(JSONNode _json,int i)
	{
		Viewer.ShareBtn.onClick.Add(new EventDelegate(this, "on_ShareBtn_click",new EventData(this,null)));
		Viewer.Name.text = (string)_json["nickname"];
		
		Viewer.RankNum.text = i + "";
		
		userId = (string)_json["id"];
	}
	
	public void Destroy()
	{
	}
	
	public void on_ShareBtn_click(EventData e)
	{
		JSONNode jb = new JSONClass();
		jb["code"] = "46-7";
		jb["data"] = new JSONClass();
		jb["data"]["user_id"] = userId;
		_root.NetProxyInc.send_to_socket_php(jb);
	}
}
