/*
 * Builds the collection gallery for heroes, equipment and treasures. init registers the tab and
 * return handlers. getItemIdByType then reads the grouping rows of sg_show and loads every listed
 * item per star tier from sg_hero or sg_item, marking each as owned through the hero service or
 * bag data and tallying owned and total counts. Coroutines then instantiate one C_AtlasItemList
 * row per tier and update the progress bars from those tallies. Equipment and treasure tab clicks
 * destroy the previous rows and rebuild them from the same cached data.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic;
using System; 

public class M_Atlas : ModelBase 
{
	public V_Atlas Viewer;
	public C_Atlas Controler;

	/// <summary>
	/// Hero groups: indexes 0 to 3 hold the 2- to 5-star items, and index 4 holds every item whose
	/// quality is 13, whatever its stars.
	/// </summary>
	private ArrayList heroByStars = new ArrayList();
	/// <summary>
	/// One entry per equipment tab, taken from sg_show rows 5 to 8; each entry is an ArrayList of
	/// four List&lt;ItemInfo&gt; for stars 2 to 5.
	/// </summary>
	private ArrayList equipByType = new ArrayList();
	/// <summary>
	/// Same shape as equipByType, with one entry per treasure tab from sg_show row 9 onward.
	/// </summary>
	private ArrayList treasureByType = new ArrayList();

	/// <summary>
	/// Rows built for the equipment and treasure tabs, kept so that the next tab switch can destroy
	/// them. Hero rows are built once and not tracked.
	/// </summary>
	private List<C_AtlasItemList> destroyEquipList = new List<C_AtlasItemList>();
	private List<C_AtlasItemList> destroyTreasureList = new List<C_AtlasItemList>();

	/// <summary>
	/// Owned and total hero counts, indexed like heroByStars.
	/// </summary>
	private int[] hasHeroCount = new int[5];
	private int[] maxHeroCount = new int[5];
	/// <summary>
	/// Indexed [tab, star index], where star index 0 means 2 stars; the treasure pair below is laid
	/// out the same way.
	/// </summary>
	private int[,] hasEquipCount = new int[4,4];
	private int[,] maxEquipCount = new int[4,4];
	private int[,] hasTreasureCount = new int[4,4];
	private int[,] maxTreasureCount = new int[4,4];
	private int heroTotalHas = 0;
	private int heroTotalMax = 0;
	/// <summary>
	/// Per-tab sums of the tier counts, feeding the tab progress bar. The treasure arrays have room
	/// for two tabs, matching the two treasure buttons.
	/// </summary>
	private int[] equipTotalHas = new int[4];
	private int[] equipTotalMax = new int[4];
	private int[] treasureTotalHas = new int[2];
	private int[] treasureTotalMax = new int[2];

	/// <summary>
	/// Screen-wide totals: index 0 is heroes, 1 is equipment summed over all tabs, and 2 is
	/// treasures.
	/// </summary>
	private int[] totalHas = new int[3];
	private int[] totalMax = new int[3];





	public void init()
	{
		// The data load fills the lists and counts synchronously and the coroutines only read
		// them. It must therefore come before the StartCoroutine calls and before
		// setTotalCollectProgress.
		addClickListener();
		getItemIdByType();
		
		// setHeroItem builds all hero rows before its first yield. The equipment and treasure
		// coroutines yield before building, so their tab 0 appears slightly later.
		StartCoroutine(setHeroItem());
		StartCoroutine(setEquipItem(0));
		StartCoroutine(setTreasureItem(0));

		setTotalCollectProgress();
	}
	
	public void Destroy()
	{

	}

	private void addClickListener()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this,null)));
		
		// Each button's EventData carries "type" plus its index, and the click handlers map that
		// name back to the index.
		for (int i = 0; i < 3; i++) {
			Viewer.TypeBtns[i].onClick.Add(new EventDelegate(this, "on_type_click", new EventData(this, "type" + i)));
		}

		for (int i = 0; i < 4; i++) {
			Viewer.EquipTypeBtn[i].onClick.Add(new EventDelegate(this, "on_equip_type_click", new EventData(this, "type" + i)));
		}

		for (int i = 0; i < 2; i++) {
			Viewer.TreasureTypeBtn[i].onClick.Add(new EventDelegate(this, "on_treasure_type_click", new EventData(this, "type" + i)));
		} 
	}
	
	
	private void on_return_click()   
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Menu"]);
	} 

	private void on_type_click(EventData e)
	{	
		int index = 0;

		// Any other name leaves index at 0, which selects the first tab.
		switch (e.Name)
		{
		case "type0":
			index = 0;
			break;
		case "type1":
			index = 1;
			break;
		case "type2":
			index = 2;
			break;
		}
		StartCoroutine(refreshTypeButtonState(index));
	}

	private void on_equip_type_click(EventData e)
	{
		int index = 0;
		switch (e.Name)
		{
		case "type0":
			index = 0;
			break;
		case "type1":
			index = 1;
			break;
		case "type2":
			index = 2;
			break;
		case "type3":
			index = 3;
			break;
		}

		// The chosen tab shows its background and loses its collider, so it cannot be clicked
		// again until another tab is chosen. Every other tab is re-enabled.
		for (int i = 0; i < 4; i++)
		{
			if (i == index)
			{
				Viewer.EquipTypeBg[i].SetActive(true);
				Viewer.EquipTypeBtn[i].GetComponent<BoxCollider>().enabled = false;
			}
			else 
			{
				Viewer.EquipTypeBg[i].SetActive(false);
				Viewer.EquipTypeBtn[i].GetComponent<BoxCollider>().enabled = true;
			}
		}



		StartCoroutine(setEquipItem(index));
	}

	private void on_treasure_type_click(EventData e)
	{
		int index = 0;
		switch (e.Name)
		{
		case "type0":
			index = 0;
			break;
		case "type1":
			index = 1;
			break;
		}

		for (int i = 0; i < 2; i++)
		{
			if (i == index)
			{
				Viewer.TreasureTypeBg[i].SetActive(true);
				Viewer.TreasureTypeBtn[i].GetComponent<BoxCollider>().enabled = false;
			}
			else 
			{
				Viewer.TreasureTypeBg[i].SetActive(false);
				Viewer.TreasureTypeBtn[i].GetComponent<BoxCollider>().enabled = true;
			}
		}
		StartCoroutine(setTreasureItem(index));
	}

	private IEnumerator refreshTypeButtonState(int index)
	{
		for (int i = 0; i < 3; i++)
		{
			if (i == index)
			{
				// The active main tab gets sprite bt_006 and its panel; the others get bt_007 and
				// are hidden.
				Viewer.TypeBtns[i].GetComponent<UISprite>().spriteName = "bt_006";
				Viewer.TypeGameObject[i].SetActive(true);
			} 
			else 
			{
				Viewer.TypeBtns[i].GetComponent<UISprite>().spriteName = "bt_007";
				Viewer.TypeGameObject[i].SetActive(false);
			}
		} 
		// Waiting until the end of the frame lets the newly shown panels become active before
		// their scroll views are reset to the start.
		yield return new WaitForEndOfFrame();
		Viewer.EquipScrollView.ResetPosition();
		Viewer.TreasureScrollView.ResetPosition();
	}

	private IEnumerator setHeroItem()
	{
		int len = heroByStars.Count;
		// Walks the groups from last to first, so the quality-13 group comes first, followed by 5
		// stars down to 2. The stars shown come from each group's first item.
		for (int i = len-1; i >= 0; i--)
		{
			Transform item = Instantiate(Viewer.ItemList) as Transform;
			item.parent = Viewer.HeroTable.transform;
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;

			C_AtlasItemList contro = new C_AtlasItemList();
			// Each row's model is parented under this object, while its view sits in HeroTable.
			contro.Build(item.gameObject, transform);
			List<ItemInfo> itemInfo = heroByStars[i] as List<ItemInfo>;
			contro.Modeler.setInfo(itemInfo, int.Parse(itemInfo[0].stars), hasHeroCount[i], maxHeroCount[i]);
		}
		// After a 0.1 s wait, the table repositions its rows and the scroll view returns to its
		// start.
		yield return new WaitForSeconds(.1f);
		Viewer.HeroTable.Reposition();
		Viewer.HeroScrollVIew.ResetPosition();
		setCollectProgress(0, "hero");
	}

	private IEnumerator setEquipItem(int equipType)
	{
		// The previous tab's rows are cleared before the new ones are built.
		destroyItem(destroyEquipList);
		yield return new WaitForSeconds(.1f);
		
		// getEquipInfo always stores four tiers, so this loop runs four times. At i = 0 it reads
		// tier 3 and labels it 5 stars; at i = 3 it reads tier 0 and labels it 2 stars, listing
		// higher stars first.
		ArrayList euqipByStars = equipByType[equipType] as ArrayList;

		for (int i = 0; i < euqipByStars.Count; i++)
		{
			Transform item = Instantiate(Viewer.ItemList) as Transform;
			item.parent = Viewer.EquipTable.transform;
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;
			
			C_AtlasItemList contro = new C_AtlasItemList();
			contro.Build(item.gameObject, transform);
			List<ItemInfo> itemInfo = euqipByStars[3-i] as List<ItemInfo>;
			contro.Modeler.setInfo(itemInfo, 5-i, hasEquipCount[equipType,3-i], maxEquipCount[equipType,3-i]);
			destroyEquipList.Add(contro);
		}
		Viewer.EquipTable.Reposition();
		Viewer.EquipScrollView.ResetPosition();
		setCollectProgress(equipType, "equip");
	}

	private IEnumerator setTreasureItem(int index)
	{
		destroyItem(destroyTreasureList);
		yield return new WaitForSeconds(.1f);
		
		// Same highest-stars-first order as setEquipItem.
		ArrayList treasureByStars = treasureByType[index] as ArrayList;

		for (int i = 0; i < treasureByStars.Count; i++)
		{
			Transform item = Instantiate(Viewer.ItemList) as Transform;
			item.parent = Viewer.TreasureTable.transform;
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;
			
			C_AtlasItemList contro = new C_AtlasItemList();
			contro.Build(item.gameObject, transform);
			List<ItemInfo> itemInfo = treasureByStars[3-i] as List<ItemInfo>;
			contro.Modeler.setInfo(itemInfo, 5-i, hasTreasureCount[index,3-i], maxTreasureCount[index,3-i]);
			destroyTreasureList.Add(contro);
		}
		Viewer.TreasureTable.Reposition();
		Viewer.TreasureScrollView.ResetPosition();
		setCollectProgress(index, "treasure");
	}

	/// <summary>
	/// The bar's x scale is the owned fraction: 12 owned of 48 gives 0.25, a quarter-width bar. A
	/// max of 0 gives 0/0, which float division turns into NaN rather than an exception.
	/// </summary>
	private void setCollectProgress(int index, string type)
	{
		switch (type)
		{
		case "hero":
			Viewer.HeroText.text = heroTotalHas + "/" + heroTotalMax;
			Viewer.HeroSprite.transform.localScale = new Vector3((float)heroTotalHas/heroTotalMax, 1f, 1f);
			break;
		case "equip":
			Viewer.EquipText.text = equipTotalHas[index] + "/" + equipTotalMax[index];
			Viewer.EquipSprite.transform.localScale = new Vector3((float)equipTotalHas[index]/equipTotalMax[index], 1f, 1f);
			break;
		case "treasure":
			Viewer.TreasureText.text = treasureTotalHas[index] + "/" + treasureTotalMax[index];
			Viewer.TreasureSprite.transform.localScale = new Vector3((float)treasureTotalHas[index]/treasureTotalMax[index], 1f, 1f);
			break;
		}
	}

	/// <summary>
	/// Reads totalHas and totalMax, which the load fills once, so init calls this only once.
	/// </summary>
	private void setTotalCollectProgress()
	{
		for (int i = 0; i < 3; i++)
		{
			Viewer.TotalText[i].text = totalHas[i] + "/" + totalMax[i];
			Viewer.TotalSprite[i].transform.localScale = new Vector3((float)totalHas[i]/totalMax[i], 1f, 1f);
		}
	}

	private void destroyItem(List<C_AtlasItemList> itemList)
	{
		foreach (var item in itemList)
		{
			item.Destroy();
		}
	}

	/// <summary>
	/// Keeps only the comma-separated parts that parse as an int and rewrites them, so non-numeric
	/// text never reaches the IN clause. For example, " 12, x,7" becomes "12,7".
	/// </summary>
	private string sanitizeIdList(string itemIdList)
	{
		List<string> ids = new List<string>();
		if (itemIdList != null)
		{
			foreach (string part in itemIdList.Split(','))
			{
				int itemId;
				if (int.TryParse(part.Trim(), out itemId))
				{
					ids.Add(itemId.ToString());
				}
			}
		}
		return string.Join(",", ids.ToArray());
	}

	private void getItemIdByType()
	{
		// Rows are read in column A order and split by position: rows 1 to 4 are heroes, rows 5 to
		// 8 are equipment tabs, and the rest are treasure tabs.
		string itemIdList = string.Empty;

		string sql = "SELECT B FROM sg_show ORDER BY A asc";//英雄0~3
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		int count = 0;
		while (query.Step())
		{
			if (count < 4)//英雄
			{
				// The B values of the four hero rows are joined with commas into one id list,
				// because heroes are queried per star tier rather than per row.
				if (count == 0)
				{
					itemIdList = query.GetString("B");
				}
				else 
				{
					itemIdList += "," + query.GetString("B");
				}
			}
			else if (count < 8)//武器
			{
				// count - 4 gives tab index 0 to 3, which matches equipByType because getEquipInfo
				// appends in call order.
				getEquipInfo(query.GetString("B"), count - 4);
			}
			else//宝物
			{
				getTreasureInfo(query.GetString("B"), count - 8);
			}
			count++;
		}
		query.Release();

		// Heroes are loaded only after the loop, once all four rows have been joined.
		getHeroInfo(itemIdList);
	}

	private void getHeroInfo(string itemIdList)
	{
		string sql;

	    List<ItemInfo> legendList = new List<ItemInfo>();
		// One query per tier, for stars i + 2, that is, 2 to 5.
		for (int i = 0; i < 4; i++)
		{
			sql = "SELECT id,name,color,headpic,quality,heromark FROM sg_hero WHERE id IN (" + sanitizeIdList(itemIdList) + ") AND stars=" + (i + 2);
		    SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);

		    List<ItemInfo> itemList = new List<ItemInfo>();


			int quality;
			while (query.Step())
			{
				ItemInfo itemInfo = new ItemInfo();
				itemInfo.id = query.GetInteger("id")+string.Empty;
				itemInfo.name = query.GetString("name");
				itemInfo.headPic = query.GetString("headpic");
				itemInfo.stars = (i + 2) + string.Empty;
				itemInfo.color = query.GetString("color");
				itemInfo.type = "hero";
                // heromark arrives as text, and int.Parse throws on non-numeric or null text.
                itemInfo.heromark = int.Parse(query.GetString("heromark"));
				
				quality = query.GetInteger("quality");

				// An item counts as owned when the hero service returns at least one hero for its
				// id.
				List<Hero> heroList = _root.heroService.getHerosByHeroId(query.GetInteger("id")+string.Empty);
				if (heroList.Count == 0)
				{
					itemInfo.isHas = false;
				}
				else 
				{
					itemInfo.isHas = true;
					// Quality-13 items are counted and listed in slot 4 instead of their star
					// tier, for both owned and total counts.
					if (quality == 13)
					{
						hasHeroCount[4]++;
					}
					else 
					{
						hasHeroCount[i]++;
					}
					heroTotalHas++;
				}



				if (quality == 13)
				{
					legendList.Add(itemInfo);
					maxHeroCount[4]++;
				}
				else 
				{
					itemList.Add(itemInfo);
					maxHeroCount[i]++;
				}
				heroTotalMax++;
			}


			// The tier list is added even when it is empty, so heroByStars always ends up with
			// five lists.
			heroByStars.Add(itemList);


			query.Release();
		}


		heroByStars.Add(legendList);


		totalHas[0] = heroTotalHas;
		totalMax[0] = heroTotalMax;
	}

	private void getEquipInfo(string itemIdList, int index)
	{
		ArrayList starsList = new ArrayList();


		string sql = string.Empty;
		// Four tiers per tab; count and total track the owned and listed items of the current
		// tier.
		for (int i = 0; i < 4; i++)
		{
			sql = "SELECT id,name,color,icon1,suit_id FROM sg_item WHERE id IN (" + sanitizeIdList(itemIdList) + ") AND stars=" + (i + 2);
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			List<ItemInfo> itemList = new List<ItemInfo>();

			int count = 0;
			int total = 0;
			while (query.Step())
			{
				total++;
				ItemInfo itemInfo = new ItemInfo();
				itemInfo.id = query.GetString("id")+string.Empty;
				itemInfo.name = query.GetString("name");
				itemInfo.headPic = query.GetString("icon1");
				itemInfo.color = query.GetString("color");
				itemInfo.stars = (i + 2) + string.Empty;
				itemInfo.type = "equip";
				itemInfo.suit_id = query.GetInteger("suit_id");

				// An item is owned when the bag holds at least one goods entry with its item id;
				// the id text goes through int.Parse.
				List<Goods> goodsList = _root.BagDataInc.getGoodsByItemId(int.Parse(query.GetString("id")));

				if (goodsList.Count == 0)
				{
					itemInfo.isHas = false;
				}
				else 
				{
					itemInfo.isHas = true;
					count++;
				}
				itemList.Add(itemInfo);
			}
			query.Release();

			// Tier counts also add into the tab sums and, after the loop, into the screen total at
			// index 1.
			hasEquipCount[index,i] = count;
			maxEquipCount[index,i] = total;
			equipTotalHas[index] += count;
			equipTotalMax[index] += total;

			starsList.Add(itemList);
		}
		equipByType.Add(starsList);
		totalHas[1] += equipTotalHas[index];
		totalMax[1] += equipTotalMax[index];
	}

	private void getTreasureInfo(string itemIdList, int index)
	{
		ArrayList starsList = new ArrayList();

		string sql = string.Empty;
		for (int i = 0; i < 4; i++)
		{
			sql = "SELECT id,name,color,icon1 FROM sg_item WHERE id IN (" + sanitizeIdList(itemIdList) + ") AND stars=" + (i + 2);
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			List<ItemInfo> itemList = new List<ItemInfo>();

			while (query.Step())
			{
				ItemInfo itemInfo = new ItemInfo();
				itemInfo.id = query.GetString("id")+string.Empty;
				itemInfo.name = query.GetString("name");
				itemInfo.headPic = query.GetString("icon1");
				itemInfo.stars = (i + 2) + string.Empty;
				itemInfo.color = query.GetString("color");
				itemInfo.type = "treasure";

				List<Goods> goodsList = _root.BagDataInc.getGoodsByItemId(int.Parse(query.GetString("id")));
				if (goodsList.Count == 0)
				{
					itemInfo.isHas = false;
				}
				else 
				{
					itemInfo.isHas = true;
					// Unlike getEquipInfo, the tier counters are incremented in place and added to
					// the tab sums after each tier.
					hasTreasureCount[index,i]++;
				}
				maxTreasureCount[index,i]++;
				itemList.Add(itemInfo);
			}
			query.Release();
			
			starsList.Add(itemList);

			treasureTotalHas[index] += hasTreasureCount[index,i];
			treasureTotalMax[index] += maxTreasureCount[index,i];
		}
		treasureByType.Add(starsList);
		totalHas[2] += treasureTotalHas[index];
		totalMax[2] += treasureTotalMax[index];
	}
}
