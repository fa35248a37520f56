/*
 * Represents one reward row shared by several lists: setInfo's mtype picks the label text, the key
 * read from the data, and the request its claim button sends. Types 1 and 2 use day, 3 and 4 use
 * level; refreshInfo then sets the button and tag from the row status, and setRewards adds one
 * icon per reward.
 */
using UnityEngine;

public class M_SignInItem:ModelBase 
{

	public V_SignInItem Viewer;

	public C_SignInItem Controler;

	private string status;
	private string param;
	private int itemType;

	public M_SignInItem() 
	{
	}

	public void init() 
	{
		if (Viewer.ReceiveBtn != null) 
		{
			Viewer.ReceiveBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
		}
	}

	public void Destroy() 
	{
	}
	
	public void on_click(EventData e) 
	{
		SimpleJSON.JSONNode json = new SimpleJSON.JSONClass();
		json["data"] = new SimpleJSON.JSONClass();
		// Type 1 sends 30-3, type 2 sends 30-2 and type 3 sends 31-2, each carrying the stored
		// param.
		switch (itemType)
		{
		case 1:
			json["code"] = "30-3";
			json["data"]["day"] = param;
			break;
		case 2:
			json["code"] = "30-2";
			json["data"]["day"] = param;
			break;
		case 3:
			json["code"] = "31-2";
			json["data"]["level"] = param;
			break;
		}
		_root.NetProxyInc.send_to_socket_php(json);
	}

	public void refreshInfo(SimpleJSON.JSONNode info) 
	{
		status = (string)info["status"];
		// In progress greys the button and disables its collider; finished hides the button and
		// shows the tag; any other status leaves the button active with the tag hidden.
		if (status == "inprogress") 
		{
			Viewer.Gray.ChangeGrey();
			Viewer.Tag.SetActive(false);
			(Viewer.ReceiveBtn.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		}
		else if(status == "finished")
		{
			Viewer.ReceiveBtn.gameObject.SetActive(false);
			Viewer.Tag.SetActive(true);
		}
		else 
		{
			Viewer.Tag.SetActive(false);
		}
	}
	
	public void setInfo(SimpleJSON.JSONNode info, int mtype) 
	{
		itemType = mtype;
		switch (itemType)
		{
		case 1:
			param = (string)info["day"];
			Viewer.Name.text = _root.getLanguageByCode(10012).Replace("$X$", param);
			refreshInfo(info);
			break;
		case 2:
			param = (string)info["day"];
			Viewer.Name.text = _root.getLanguageByCode(10013).Replace("$X$", param);
			refreshInfo(info);
			break;
		case 3:
			param = (string)info["level"];
			Viewer.Name.text = _root.getLanguageByCode(10016).Replace("$X$", param);
			refreshInfo(info);
			break;
		case 4:
			param = (string)info["level"];
			Viewer.Name.text = _root.getLanguageByCode(10460).Replace("$X$", param);
			// Type 4 skips refreshInfo, so its button and tag are left as they were.
			break;
		}
		setRewards((string)info["rewarddata"]);
	}
	
	private void setRewards(string _rewarddata) 
	{
		// For example, a rewarddata of two comma-separated entries creates icon0 and icon1 under
		// the grid.
		string[] rewarddatas = _rewarddata.Split(",".ToCharArray());
		int rewardType = rewarddatas.Length;
		for (int i = 0; i < rewardType; i++) 
		{
			string reward = rewarddatas[i];
			Transform typeObj = Instantiate(Viewer.RewardMC) as Transform;
			typeObj.name = "icon" + i;
			typeObj.parent = Viewer.Grid.transform;
			typeObj.localPosition = Vector3.zero;
			typeObj.localScale = Vector3.one;
			C_CommonIcon _commonIconControl = new C_CommonIcon();
			_commonIconControl.Build(typeObj.gameObject, transform);
			_commonIconControl.Modeler.setRewardInfo(reward);
		}
		Viewer.Grid.Reposition();
	}

}
