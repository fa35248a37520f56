/*
 * Requests the rank list with message 38-30 and fills the view from the reply: a day tip, the
 * player's own rank, a countdown and one row per ranked entry. Each row is built through
 * C_ServiceListRankItem and kept in controlList so the next reply can destroy it. init must run
 * before the reply arrives, and Destroy drops the listener.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_ServiceListRank : ModelBase
{
	/// <summary>
	/// C_ServiceListRank.Build overwrites this with the controller that built the model.
	/// </summary>
	public C_ServiceListRank Controler = new C_ServiceListRank();

	public V_ServiceListRank Viewer;

	List<ControlBase> controlList;
	int coolTime;
	JSONArray jsonRewardArray = new JSONArray();

	public void init()
	{
		controlList = new List<ControlBase>();
		EventCenter.instance().asyn_add(this, "Php_38_30");

		GetRewardItem();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_38_30");
	}

	void GetRewardItem()
	{
		JSONNode _t38_30 = new JSONClass();
		
		_t38_30["code"] = "38-30";
		_t38_30["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php(_t38_30);
	}
	
	private void Php_38_30(EventData e)
	{
		JSONNode _jsonRoot = new JSONClass();
		_jsonRoot = e.Data as JSONNode;
		JSONNode jsonContent = _jsonRoot["content"];

		// Int32.Parse throws if remainseconds is not a whole number.
		coolTime = System.Int32.Parse(jsonContent["remainseconds"]);
		
		string _time = jsonContent["day"].Value;
		Viewer.upInfoTip.text = _root.getLanguageByCode(11028).Replace("$X$", _time);
		
		if(coolTime > 0)
			InvokeRepeating("TimerCount", 0f, 1f);

		// A ranking of 0 shows the text for code 11029 in place of a number.
		if(jsonContent["myranking"].AsInt == 0)
		{
			Viewer.downInfoTip.text = _root.getLanguageByCode(11030) + _root.getLanguageByCode(11029);
		}
		else
		{
			Viewer.downInfoTip.text = _root.getLanguageByCode(11030) + jsonContent["myranking"].AsInt;
		}

		StartCoroutine(setItemList(jsonContent["ranklist"] as JSONArray, 2));
	}

	IEnumerator setItemList(JSONArray datas, int mType)
	{
		// Rows from an earlier reply are destroyed before new ones are added.
		cleanList();
		int len = datas.Count;
		Transform parentMc = Viewer.Grid.transform;
		
		for(int i = 0; i < len; i++)
		{
			Transform tempMc = Instantiate(Viewer.serviceListRankItem) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_ServiceListRankItem tempControl = new C_ServiceListRankItem();
			tempControl.Build(tempMc.gameObject, this.transform);
			tempControl.Modeler.setInfo(datas[i]);
			controlList.Add(tempControl as ControlBase);
		}
		
		Viewer.Grid.Reposition();
		// The scroll view is reset only at the end of the frame, after the grid's Reposition.
		yield return new WaitForEndOfFrame();
		Viewer.ScrollView.ResetPosition();

		
	}

	void cleanList()
	{
		var count = controlList.Count;
		ControlBase tempControl;
		
		for (int i = 0; i < count; i++) {
			tempControl = controlList[i] as ControlBase;
			tempControl.Destroy();
		}
		
		controlList.Clear();
		Viewer.Grid.transform.DetachChildren();
	}

	/// <summary>
	/// Called every second while coolTime is positive; it shows the value, then decrements it.
	/// Starting from 3 it shows 3, 2, 1, and the fourth call cancels every Invoke on this
	/// behaviour, so the label keeps its last value.
	/// </summary>
	private void TimerCount()
	{
		if(coolTime <= 0) 
		{
			this.CancelInvoke();
		} 
		else 
		{
			Viewer.timeRest.text = StringUtil.getFormatTime(coolTime);
			coolTime--;
		}
	}
}
