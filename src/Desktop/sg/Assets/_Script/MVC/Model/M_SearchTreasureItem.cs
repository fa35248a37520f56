/*
 * Collects a treasure entry's item ids with their reward data, then setItemInfo draws the entry.
 * It sizes two backgrounds by row count, clones star and item templates into their grids, and
 * repositions each grid. addItemList must be called for every item before setItemInfo.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_SearchTreasureItem : ModelBase
{
	public C_SearchTreasureItem Controler;
	public V_SearchTreasureItem Viewer;

	public int stars;
	public ArrayList itemList = new ArrayList();
	public List<string> rewardDataList = new List<string>();

	public void init()
	{
		
	}
	
	public void addItemList(string _id, string data)
	{
		itemList.Add(_id);
		rewardDataList.Add(data);
	}

	public void setItemInfo(int stars)
	{
		// Rows grow every four items: 9 items give j = 2, so Bg1 is 460 and Bg2 is 400 high.
		int j = itemList.Count / 4;
		if(itemList.Count == 0)
		{
			// With no items, the entry's view is removed at once and nothing is drawn.
			DestroyImmediate(Viewer.gameObject);
			return;
		}

		Viewer.Bg1.height = 200 + 130 * j;
		Viewer.Bg2.height = 140 + 130 * j;
		
		for (int i = 0; i < stars-1; i++)
		{
			Transform starT = Instantiate(Viewer.Stars) as Transform;
			starT.parent = Viewer.StarsGrid.transform;
			starT.localScale = Vector3.one;
		}

		Viewer.StarsGrid.Reposition ();

		for (int i = 0; i < itemList.Count; i ++)
		{
			Transform itemT = Instantiate(Viewer.Item) as Transform;
			itemT.parent = Viewer.ItemGrid.transform;
			itemT.localScale = Vector3.one;
			C_CommonIcon Item = new C_CommonIcon();
			Item.Build(itemT.gameObject, this.transform);
			// rewardDataList is read at the same index as itemList; addItemList keeps the two
			// lists in step.
			Item.Modeler.setRewardInfo(rewardDataList[i]);
		}

		Viewer.ItemGrid.Reposition ();
	}
}
