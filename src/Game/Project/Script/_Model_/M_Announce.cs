/*
 * Fills a scroll view with announcements from a server reply, cloning Viewer.Item once per
 * "noticelist" entry and stacking the clones downward. The enter-game button removes the
 * "C_Announce" controller.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_Announce : ModelBase
{
	public V_Announce Viewer;
	public C_Announce Controler;

	private List<LabelItem>	controlList;
	
	public void init()
	{
		controlList=new List<LabelItem>();

		Viewer.EntergameBtn.onClick.Add(new EventDelegate(this, "on_Entergame", new EventData(this, null)));
	}
	
	public void on_Entergame(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Announce");
	}
	
	public void SetInfo(JSONNode ServerReturnData)
	{
		// Each LabelItem.SetInfo returns the amount to move down, so with 40 and 60 the items sit
		// at y 105, then 65, and the next would go at 5.
		int mHeitht=105;
      		// Destroys the previous items so that a repeated SetInfo replaces the list instead of
      		// stacking onto it.
      		clearControlList();
		JSONNode content=ServerReturnData["content"];
		
		JSONNode noticelist=content["noticelist"] as JSONArray;
		
		for (int i=0,maxi=noticelist.Count; i<maxi; ++i) {
           		JSONNode value=noticelist[i];
           		Transform item=Instantiate(Viewer.Item) as Transform;
           		item.parent=Viewer.ScrollView;
           		item.localScale=Vector3.one;
           		item.localPosition=new Vector3(0,mHeitht,0);
           		LabelItem controler=(item.GetComponent("LabelItem") as LabelItem);
           		mHeitht-=controler.SetInfo(value,i);
           		controlList.Add(controler);


		}

		Viewer.scro.ResetPosition();

	}

	private void clearControlList()
	{
        		foreach (LabelItem value in controlList) {
            		value.Destroy();
        		}
        		controlList.Clear();
	}

}
