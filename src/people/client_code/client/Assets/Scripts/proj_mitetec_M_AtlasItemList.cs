/*
 * Fills one star-tier row of the gallery. It sizes the background by item count, instantiates and
 * fills one AtlasItem cell per entry under the grid, lights the star icons and writes the
 * owned/total label.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 
public class M_AtlasItemList : ModelBase 
{
	public V_AtlasItemList Viewer;
	public C_AtlasItemList Controler;
	private int stars;
	public void init()
	{
		
	}

	public void setInfo(List<ItemInfo> itemInfo, int stars, int count, int maxCount)
	{
		setSize(itemInfo.Count);
		setItemList(itemInfo);
		setStars(stars);

		Viewer.CollectCount.text = count + "/";
		Viewer.CollectMax.text = maxCount + string.Empty;
	}

	private void setSize(int itemNum)
	{
		if (itemNum == 0)
		{
			Viewer.gameObject.SetActive(false);
		}
		else 
		{
			// Each row of the grid holds five cells. For example, 7 items gives (7-1)/5 = 1 extra
			// row and a height of 210 + 140 = 350, while 1 to 5 items keep 210. An empty tier
			// hides the whole row.
			int size = (itemNum -1) / 5;
			Viewer.Bg.height = 210 + size * 140;
		}
	}

	private void setItemList(List<ItemInfo> itemInfo)
	{
		for (int i = 0; i < itemInfo.Count; i++)
		{
			Transform item = Instantiate(Viewer.Item) as Transform;
			item.parent = Viewer.Grid.transform;
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;

			ItemInfo info = itemInfo[i];
			AtlasItem contro = item.GetComponent<AtlasItem>();
			contro.init();
			contro.setInfo(info);
		}
	}

	private void setStars(int count)
	{
		// Stars needs five entries; the stars from count up to index 4 are hidden.
		for (int i = 0; i < count; i++)
		{
			Viewer.Stars[i].SetActive(true);
		}
		for (int i = count; i < 5; i++)
		{
			Viewer.Stars[i].SetActive(false);
		}
	}

	public void Destroy()
	{
		
	}
}
