/*
 * Builds a popup listing the rewards in one reward string, with one cloned row per entry placed in
 * the viewer's grid. setRewardInfo splits the string, setRewardItem picks how each entry is shown,
 * and creatItem makes the row it fills. The close button removes the "C_GiftPreview" controller.
 */
using UnityEngine;
using SimpleJSON;

public class M_GiftPreview : ModelBase
{
	public V_GiftPreview Viewer;
	public C_GiftPreview Controler;

	public M_GiftPreview()
	{
	}

	public void init()
	{
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this)));
	}

	public void on_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_GiftPreview");
	}

	public void setRewardInfo(string rewarddata, string vip)
	{
		Viewer.VipLevel.text = vip;
		// Entries are separated by ',' and fields by '|', so "3|1001|5,4|7|1" gives two entries;
		// field 0 is the kind, field 1 an id, and field 2 is passed on unchanged.
		string[] temp = rewarddata.Split(new char[]{','});
		for (int i=0;i<temp.Length;i++)
		{
			string[] iteminfo = temp[i].Split(new char[]{'|'});
			setRewardItem(iteminfo);
		}
		// The scroll view is reset once, after every row exists, so the list opens at its start.
		Viewer.ScrollView.ResetPosition();
	}

	private void setRewardItem(string[] rewardinfo)
	{
		// Kind "3" is looked up by id in bag data; an unknown id adds no row at all.
		if (rewardinfo[0] == "3"){
			JSONNode itemInfo = _root.BagDataInc.getItemInfoById(rewardinfo[1]);
			if (itemInfo != null){
				int colorIndex = itemInfo["color"].AsInt;
				C_PropItemTips itemControl = creatItem();
				bool isSuit = itemInfo["suit_id"].AsInt>0;
				itemControl.Modeler.setGiftInfo(colorIndex,itemInfo["name"],itemInfo["icon1"],itemInfo["intro"],rewardinfo[2],itemInfo["type"].AsInt,isSuit,rewardinfo[1]);
			}
		}else if(rewardinfo[0] == "4"){
			if (rewardinfo != null){
				C_PropItemTips itemControl = creatItem();
				itemControl.Modeler.setHeroInfo(rewardinfo);
			}
		}else{
			// Any kind other than "3" or "4" gets a fixed purple entry built from language codes
			// 10014 and 10453; only field 2 comes from the entry.
			C_PropItemTips itemControl = creatItem();
			itemControl.Modeler.setGiftInfo(ColorBgUtil.ColorIndex_Purple,_root.getLanguageByCode(10014),"yinbi_xiao",_root.getLanguageByCode(10453),rewardinfo[2],3,false);
		}
	}

	private C_PropItemTips creatItem()
	{
		// Each clone is parented under the grid with zero local position and unit scale, so the
		// grid alone decides its placement.
		Transform itemObj = Object.Instantiate(Viewer.RewardItem) as Transform;
		itemObj.parent = Viewer.Grid.transform;
		itemObj.localPosition = Vector3.zero;
		itemObj.localScale = Vector3.one;
		C_PropItemTips itemControl = new C_PropItemTips();
		itemControl.Build(itemObj.gameObject,this.transform);
		return itemControl;
	}

}
