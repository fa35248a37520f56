/*
 * Fills the reward popup with one common icon per reward and closes it from either the close or
 * the confirm button. setInfo accepts either a RewardData or a comma-separated reward string, and
 * both paths end by repositioning the grid. Closing removes the C_RewardWindow control, sends
 * checkNextNode, then runs OnCloseClick if one is set.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_RewardWindow : ModelBase{
	
	public V_RewardWindow Viewer;
	
	public C_RewardWindow Controler;
	
	public delegate void OnClose();
	/// <summary>
	/// Optional callback run last on close; left null, closing only removes the window and sends
	/// checkNextNode.
	/// </summary>
	public OnClose OnCloseClick;
	
	public M_RewardWindow () {
	}
	
	public void init() {
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, (string)null)));
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, (string)null)));
	}
	
	public void on_close_click (EventData e) {
		_root.MVCManagerInc.del_control ("C_RewardWindow");
		EventCenter.instance ().asyn_send (this, "checkNextNode", null);
		if(OnCloseClick != null)
			OnCloseClick();
	}
	
	private void initIcon(int type, string icon, string iconbg, int stars, string name, string count, JSONNode info) {
		
		Transform itemIcon = Instantiate (Viewer.RewardMC) as Transform;
		itemIcon.name = "icon";
		itemIcon.parent = Viewer.Grid.transform;
		itemIcon.localPosition = Vector3.zero;
		itemIcon.localScale = Vector3.one;
		
		C_CommonIcon Icon = new C_CommonIcon ();
		Icon.Build (itemIcon.gameObject, this.transform);
		Icon.Modeler.setUIInfo (type, icon, iconbg, stars, name, count, info);
	}
	
	public void setTitle(string title)
	{
		Viewer.Title.text = title;
	}
	
	public void setInfo(RewardData reward) {
		
		
		// Icons are laid out as resources, then items, then heroes, then pets.
		List<JSONNode> result = reward.getRewardResource();
		result.AddRange(reward.getRewardItems());
		result.AddRange(reward.getRewardHeros());
		result.AddRange(reward.getRewardPets());
		int len = result.Count;
		for(int index=0; index<len; index ++)
		{
			JSONNode temp = result[index];
			initIcon (temp["type"].AsInt, temp["icon"], temp["iconbg"], temp["stars"].AsInt, temp["name"], temp["count"], temp["info"]);
		}
		
		
		List<JSONNode> tResult = reward.getSpecialRewardResource();
		for(int index=0; index< tResult.Count; index ++)
		{
			JSONNode temp = tResult[index];
			// For type 1 entries, OldTili shows final minus last and NewTili shows final: last 20
			// and final 120 give 100 and 120. If several type 1 entries exist, the last one wins.
			if(temp["type"].AsInt == 1)
			{
				Viewer.OldTili.text = (temp["final"].AsInt - temp["last"].AsInt).ToString();
				Viewer.NewTili.text = temp["final"].AsInt.ToString();
			}
		}
		
		Viewer.Grid.Reposition ();
	}
	
	
	public void setInfo(string reward) {
		// Each comma-separated entry is parsed on its own, so "a,b" yields two icons. Entries that
		// parse to null are skipped.
		string[] rewardinfos = reward.Split (',');
		
		int len = rewardinfos.Length;
		
		for(int i=0; i<len; i++) {
			JSONNode result = StringUtil.getRewardInfo (_root, rewardinfos[i]);
			
			if(result!=null)
			{
				initIcon (result["type"].AsInt, result["icon"], result["iconbg"], result["stars"].AsInt, result["name"], result["count"], result["mInfo"]);
			}
		}
		
		Viewer.Grid.Reposition ();
	}
}
