/*
 * Drives a screen where one war soul is strengthened by sacrificing other souls. setSoulInfo loads
 * the target soul, fills its header from the goods record and local SQLite tables, and builds the
 * candidate list through fightSoulListInit. setAddedExpInfo and setReducedExpInfo keep
 * sacrificeSouls and addExp in step with item selection and preview the level gain. The confirm
 * button sends request 13-9 with the target and sacrificed ids, and the Php_13_9 reply refreshes
 * bag and hero data before pruning the list and redrawing the header. init must run first because
 * it allocates every list and registers the reply events that Destroy removes.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_UpgradeFightSoul : ModelBase
{
	public V_UpgradeFightSoul Viewer;

	public C_UpgradeFightSoul Controler;

	/// <summary>
	/// Star-filter ticks for 1, 2 and 3 stars at indexes 0 to 2, mirrored by Viewer.Gous; they only
	/// take effect when on_SelectSure_click runs.
	/// </summary>
	private bool[] marks;

	/// <summary>
	/// List items are split by star value; an item whose stars are not 1 to 3 is only in AllSouls.
	/// </summary>
	private List<C_Soul> OneStarSouls;

	private List<C_Soul> TwoStarSouls;

	private List<C_Soul> ThreeStarSouls;

	private List<C_Soul> AllSouls;

	/// <summary>
	/// "Lv.N" text for the current level, restored to the level label when the preview is cleared.
	/// </summary>
	private string nowLevel;

	/// <summary>
	/// Affix name plus current value, the base text of the value preview.
	/// </summary>
	private string nowValue;

	private int addLevel;

	/// <summary>
	/// Total experience of the souls marked for sacrifice: each adds its item "sellexp" plus its
	/// own strength experience.
	/// </summary>
	private int addExp;

	private int addValue;

	/// <summary>
	/// Bag ids of the sacrificed goods, copied into user_item_ids on confirm.
	/// </summary>
	private List<int> sacrificeSouls;

	/// <summary>
	/// List items chosen for sacrifice; they are destroyed and unlisted once the upgrade reply
	/// arrives.
	/// </summary>
	private List<C_Soul> selectedSouls;

	/// <summary>
	/// Item template id, used to find the levelup row; soulBackId below is the bag id of the soul
	/// being upgraded.
	/// </summary>
	private int soulId;

	private int soulBackId;

	/// <summary>
	/// Total strength experience of the target soul, including the experience already spent on the
	/// levels it has.
	/// </summary>
	private int gotExp;

	private int soulStrengthLevel;

	/// <summary>
	/// Affix gain per level, the third field of the ability data.
	/// </summary>
	private int eachLevelPlus;

	/// <summary>
	/// sg_levelup row whose keys "lv1", "lv2" and so on hold the experience cost of each level.
	/// </summary>
	private JSONNode SoulInfo;

	private JSONArray user_item_ids;

	private List<C_Soul> SoulLists;

	/// <summary>
	/// 0 until the list is built once; afterwards fightSoulListInit only removes sacrificed items.
	/// </summary>
	private int firstTime;

	/// <summary>
	/// 3 sends the return button to the Squad screen; once it is 3, setSoulInfo keeps it at 3.
	/// </summary>
	private int returnType;

	private int heroIndex;

	/// <summary>
	/// Handlers are bound by method name, so renaming a handler breaks its button.
	/// </summary>
	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this)));
		Viewer.SelectByStar.onClick.Add(new EventDelegate(this, "on_SelectByStar_click", new EventData(this)));
		Viewer.SelectCancelM.onClick.Add(new EventDelegate(this, "on_SelectCancelM_click", new EventData(this)));
		Viewer.SelectSureM.onClick.Add(new EventDelegate(this, "on_SelectSureM_click", new EventData(this)));
		Viewer.CloseBtnClick.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this)));
		Viewer.OneStarClick.onClick.Add(new EventDelegate(this, "on_OneStar_click", new EventData(this)));
		Viewer.TwoStarClick.onClick.Add(new EventDelegate(this, "on_TwoStar_click", new EventData(this)));
		Viewer.ThreeStarClick.onClick.Add(new EventDelegate(this, "on_ThreeStar_click", new EventData(this)));
		Viewer.SelectAllClick.onClick.Add(new EventDelegate(this, "on_SelectAll_click", new EventData(this)));
		Viewer.SelectSureClick.onClick.Add(new EventDelegate(this, "on_SelectSure_click", new EventData(this)));
		Viewer.SelectCancelClick.onClick.Add(new EventDelegate(this, "on_SelectCancel_click", new EventData(this)));
		OneStarSouls = new List<C_Soul>();
		TwoStarSouls = new List<C_Soul>();
		ThreeStarSouls = new List<C_Soul>();
		sacrificeSouls = new List<int>();
		AllSouls = new List<C_Soul>();
		SoulLists = new List<C_Soul>();
		selectedSouls = new List<C_Soul>();
		marks = new bool[3];
		user_item_ids = new JSONArray();
		EventCenter.instance().asyn_add(this, "Php_13_9");
		EventCenter.instance().asyn_add(this, "Php_13_9_error");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_9");
		EventCenter.instance().remove(this, "Php_13_9_error");
	}

	/// <summary>
	/// Sends {"code":"13-9","data":{"user_item_id":target,"user_item_ids":[...]}};
	/// on_SelectSureM_click must fill user_item_ids first.
	/// </summary>
	public void soulUpgradeRequest()
	{
		JSONNode jSONNode = new JSONClass();
		jSONNode["code"] = "13-9";
		jSONNode["data"] = new JSONClass();
		jSONNode["data"]["user_item_id"].AsInt = soulBackId;
		jSONNode["data"]["user_item_ids"] = user_item_ids;
		_root.NetProxyInc.send_to_socket_php(jSONNode, true);
	}

	/// <summary>
	/// Clears the preview, updates bag and hero data from "content", then prunes the sacrificed
	/// items before setSoulInfo re-reads the upgraded soul by its bag id. setSoulInfo calls
	/// fightSoulListInit again, which finds selectedSouls already empty.
	/// </summary>
	public void Php_13_9(EventData e)
	{
		Viewer.ExpAddT.active = false;
		Viewer.LevelPlus.text = string.Empty;
		Viewer.ValuePlus.text = string.Empty;
		JSONNode jSONNode = (e.Data as JSONNode)["content"];
		_root.BagDataInc.analyseArrayDatas(jSONNode["itemlist"] as JSONArray, false);
		_root.heroService.updateHeroList(jSONNode);
		fightSoulListInit();
		setSoulInfo(_root.BagDataInc.getGoodsById(soulBackId));
	}

	public void Php_13_9_error(EventData e)
	{
	}

	public void on_ReturnBtn_click(EventData e)
	{
		// The controller object is created first, then found by name so its view can be switched.
		if (returnType == 3)
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
			GameObject.Find("C_Squad").GetComponent<M_Squad>().changeToSoulsView(heroIndex);
		}
		else
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["HunterSoul"]);
			GameObject.Find("HunterSoul").GetComponent<M_HunterSoul>().changeToHuntSoul();
		}
	}

	public void on_SelectByStar_click(EventData e)
	{
		Viewer.SelectStar.active = true;
	}

	/// <summary>
	/// The first pass only counts; if nothing is selected, a tip is shown and no item is touched.
	/// </summary>
	public void on_SelectCancelM_click(EventData e)
	{
		int count = AllSouls.Count;
		int num = 0;
		for (int i = 0; i < count; i++)
		{
			C_Soul c_Soul = AllSouls[i];
			if (c_Soul.Modeler.whetherSelected())
			{
				num++;
			}
		}
		if (num == 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10165));
			return;
		}
		for (int j = 0; j < count; j++)
		{
			C_Soul c_Soul = AllSouls[j];
			if (c_Soul.Modeler.whetherSelected())
			{
				c_Soul.Modeler.setSelectCancel();
			}
		}
	}

	public void on_SelectSureM_click(EventData e)
	{
		int count = sacrificeSouls.Count;
		// A fresh array is built each time; indexing one past the end appends, so ids keep their
		// order.
		user_item_ids = new JSONArray();
		for (int i = 0; i < count; i++)
		{
			user_item_ids[i].AsInt = sacrificeSouls[i];
		}
		if (count == 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10165));
		}
		else
		{
			soulUpgradeRequest();
		}
	}

	public void on_CloseBtn_click(EventData e)
	{
		Viewer.SelectStar.active = false;
	}

	/// <summary>
	/// Each star toggle flips its mark and tick; item selection changes only on
	/// on_SelectSure_click.
	/// </summary>
	public void on_OneStar_click(EventData e)
	{
		if (marks[0])
		{
			Viewer.Gous[0].active = false;
			marks[0] = false;
		}
		else
		{
			Viewer.Gous[0].active = true;
			marks[0] = true;
		}
	}

	public void on_TwoStar_click(EventData e)
	{
		if (marks[1])
		{
			Viewer.Gous[1].active = false;
			marks[1] = false;
		}
		else
		{
			Viewer.Gous[1].active = true;
			marks[1] = true;
		}
	}

	public void on_ThreeStar_click(EventData e)
	{
		if (marks[2])
		{
			Viewer.Gous[2].active = false;
			marks[2] = false;
		}
		else
		{
			Viewer.Gous[2].active = true;
			marks[2] = true;
		}
	}

	/// <summary>
	/// Ticks all three stars and swaps the select-all button for the cancel button.
	/// </summary>
	public void on_SelectAll_click(EventData e)
	{
		Viewer.Gous[0].active = true;
		Viewer.Gous[1].active = true;
		Viewer.Gous[2].active = true;
		Viewer.SelectAll.active = false;
		Viewer.SelectCancel.active = true;
		marks[0] = true;
		marks[1] = true;
		marks[2] = true;
	}

	/// <summary>
	/// Each ticked star group has every item selected and each unticked group has every item
	/// deselected; only items whose state differs are changed. Ticking only 2 stars therefore
	/// leaves exactly the 2-star items selected. All ticks are then reset, so the popup opens
	/// clean.
	/// </summary>
	public void on_SelectSure_click(EventData e)
	{
		Viewer.SelectStar.active = false;
		int count = OneStarSouls.Count;
		int count2 = TwoStarSouls.Count;
		int count3 = ThreeStarSouls.Count;
		if (marks[0])
		{
			for (int i = 0; i < count; i++)
			{
				C_Soul c_Soul = OneStarSouls[i];
				if (!c_Soul.Modeler.whetherSelected())
				{
					c_Soul.Modeler.setSelect();
				}
			}
		}
		else
		{
			for (int j = 0; j < count; j++)
			{
				C_Soul c_Soul = OneStarSouls[j];
				if (c_Soul.Modeler.whetherSelected())
				{
					c_Soul.Modeler.setSelectCancel();
				}
			}
		}
		if (marks[1])
		{
			for (int k = 0; k < count2; k++)
			{
				C_Soul c_Soul = TwoStarSouls[k];
				if (!c_Soul.Modeler.whetherSelected())
				{
					c_Soul.Modeler.setSelect();
				}
			}
		}
		else
		{
			for (int l = 0; l < count2; l++)
			{
				C_Soul c_Soul = TwoStarSouls[l];
				if (c_Soul.Modeler.whetherSelected())
				{
					c_Soul.Modeler.setSelectCancel();
				}
			}
		}
		if (marks[2])
		{
			for (int m = 0; m < count3; m++)
			{
				C_Soul c_Soul = ThreeStarSouls[m];
				if (!c_Soul.Modeler.whetherSelected())
				{
					c_Soul.Modeler.setSelect();
				}
			}
		}
		else
		{
			for (int n = 0; n < count3; n++)
			{
				C_Soul c_Soul = ThreeStarSouls[n];
				if (c_Soul.Modeler.whetherSelected())
				{
					c_Soul.Modeler.setSelectCancel();
				}
			}
		}
		Viewer.Gous[0].active = false;
		Viewer.Gous[1].active = false;
		Viewer.Gous[2].active = false;
		marks[0] = false;
		marks[1] = false;
		marks[2] = false;
		Viewer.SelectCancel.active = false;
		Viewer.SelectAll.active = true;
	}

	/// <summary>
	/// Clears only the ticks; items already selected stay selected.
	/// </summary>
	public void on_SelectCancel_click(EventData e)
	{
		Viewer.Gous[0].active = false;
		Viewer.Gous[1].active = false;
		Viewer.Gous[2].active = false;
		Viewer.SelectAll.active = true;
		Viewer.SelectCancel.active = false;
		marks[0] = false;
		marks[1] = false;
		marks[2] = false;
	}

	/// <summary>
	/// Refreshes the top bar, then filters the bag's war souls down to candidates. The first call
	/// builds one list item per candidate; later calls destroy the items in selectedSouls instead.
	/// It ends by resetting the selection and addExp, so sacrifice state always starts empty after
	/// it.
	/// </summary>
	public void fightSoulListInit()
	{
		setTopInfo();
		List<Goods> warSoul = _root.BagDataInc.getWarSoul();
		int count = warSoul.Count;
		for (int i = 0; i < count; i++)
		{
			Goods goods = warSoul[i];
			// The target soul is removed once; after the break, count matches the shorter list.
			if (goods.getId() == soulBackId)
			{
				warSoul.Remove(goods);
				count--;
				break;
			}
		}
		for (int j = 0; j < count; j++)
		{
			Goods goods = warSoul[j];
			if (0 < goods.getHeroId())
			{
				warSoul.Remove(goods);
				// Stepping j back re-checks the element that shifted into this slot, so souls
				// equipped on a hero (hero id above 0) are all dropped.
				j--;
				count--;
			}
		}
		Transform child = Viewer.SoulListGrid.transform;
		if (firstTime == 0)
		{
			for (int k = 0; k < count; k++)
			{
				Goods goods = warSoul[k];
				int stars = goods.getStars();
				Transform transform = Object.Instantiate(Viewer.Soul) as Transform;
				transform.name = "item" + k;
				transform.parent = child;
				transform.localPosition = Vector3.zero;
				transform.localScale = Vector3.one;
				C_Soul c_Soul = new C_Soul();
				SoulLists.Add(c_Soul);
				// Each item's model is parented under this model's transform, while its view sits
				// in the grid.
				c_Soul.Build(transform.gameObject, base.transform);
				c_Soul.Modeler.setInfo(goods, 2, c_Soul, stars);
				AllSouls.Add(c_Soul);
				switch (stars)
				{
				case 1:
					OneStarSouls.Add(c_Soul);
					break;
				case 2:
					TwoStarSouls.Add(c_Soul);
					break;
				case 3:
					ThreeStarSouls.Add(c_Soul);
					break;
				}
				c_Soul.setViewActive(true);
			}
			firstTime = 1;
		}
		// This also runs right after the first build, when selectedSouls is still empty and
		// nothing is removed.
		if (firstTime == 1)
		{
			for (int l = 0; l < selectedSouls.Count; l++)
			{
				C_Soul c_Soul2 = selectedSouls[l];
				c_Soul2.setViewActive(false);
				c_Soul2.Destroy();
				int soulStar = c_Soul2.Modeler.getSoulStar();
				switch (soulStar)
				{
				case 1:
					OneStarSouls.Remove(c_Soul2);
					break;
				case 2:
					TwoStarSouls.Remove(c_Soul2);
					break;
				case 3:
					ThreeStarSouls.Remove(c_Soul2);
					break;
				}
				AllSouls.Remove(c_Soul2);
			}
		}
		Viewer.SoulListGrid.Reposition();
		Viewer.SoulListGrid.repositionNow = true;
		selectedSouls = new List<C_Soul>();
		sacrificeSouls = new List<int>();
		addExp = 0;
	}

	/// <summary>
	/// Fills the header for the given soul and rebuilds the list. soulId must be set before
	/// getSqlData, and SoulInfo must be loaded before the experience loop reads it.
	/// </summary>
	public void setSoulInfo(Goods goods, int _type = 0, int _index = -1)
	{
		if (returnType == 3)
		{
			returnType = 3;
		}
		else
		{
			returnType = _type;
		}
		heroIndex = _index;
		int color = goods.getColor();
		Viewer.SoulName.text = ColorBgUtil.getNameColorBgIndex(color) + goods.getName();
		Viewer.SoulType.text = goods.getIntro();
		string text = goods.getStrengthlevel().ToString();
		nowLevel = "Lv." + text;
		Viewer.SoulLevel.text = nowLevel;
		soulId = goods.getItemId();
		soulBackId = goods.getId();
		fightSoulListInit();
		getSqlData();
		soulStrengthLevel = int.Parse(text);
		int num = 0;
		int num2 = 0;
		int num3 = goods.getStrengthexps();
		gotExp = num3;
		JSONNode queryResult = getQueryResult();
		int i;
		// Subtracting the costs of the levels already gained leaves the progress within the
		// current level. At level 2 with 350 exp and lv1=100, lv2=200, lv3=300, the label shows
		// "50/300" and the slider shows about 0.17.
		for (i = 0; i < soulStrengthLevel; i++)
		{
			string text2 = "lv" + (i + 1);
			num3 -= queryResult[text2].AsInt;
		}
		num = num3;
		num2 = queryResult["lv" + (i + 1)].AsInt;
		Viewer.ExpPercent.text = num.ToString() + "/" + num2;
		Viewer.ExpSlider.value = (float)num * 1f / (float)num2;
		Viewer.ExpAddSlider.value = 0f;
		int stars = goods.getStars();
		Viewer.SoulBg.spriteName = ColorBgUtil.getBgColor2ByIndex(color);
		setStarShow(stars);
		Viewer.SoulPic.spriteName = goods.getSmallIcon();
		string abilitydata = goods.getAbilitydata();
		// Without ability data, the value text is cleared and the method returns before
		// eachLevelPlus and nowValue are set.
		if (abilitydata == string.Empty)
		{
			Viewer.SoulValue.text = string.Empty;
			return;
		}
		// The ability data is split on '|' as affixId|base|perLevel; int.Parse needs at least
		// three numeric fields.
		string[] array = abilitydata.Split("|"[0]);
		JSONNode oneData;
		string text3 = string.Empty;
		string text4 = array[0];
		int affixId;
		int.TryParse(text4, out affixId);
		string q = "SELECT * FROM sg_affix WHERE A =" + affixId;
		SQLiteQuery sQLiteQuery = new SQLiteQuery(_root.ConnDBInc.DB, q);
		// The last matching row sets the affix name; if no row matches, the name stays empty.
		while (sQLiteQuery.Step())
		{
			oneData = sQLiteQuery.GetOneData();
			text3 = oneData["B"];
		}
		sQLiteQuery.Release();
		eachLevelPlus = int.Parse(array[2]);
		// Value = base + level × perLevel, for example 10 + 2 × 5 = 20.
		int num4 = int.Parse(array[1]) + int.Parse(text) * int.Parse(array[2]);
		nowValue = text3 + ": " + num4;
		Viewer.SoulValue.text = nowValue;
	}

	/// <summary>
	/// Turns on star markers for counts 1 to 5 using fixed Stars indexes up to 8. It never hides
	/// markers, and any other count turns on none.
	/// </summary>
	public void setStarShow(int num)
	{
		switch (num)
		{
		case 1:
			Viewer.Stars[2].active = true;
			break;
		case 2:
			Viewer.Stars[6].active = true;
			Viewer.Stars[7].active = true;
			break;
		case 3:
			Viewer.Stars[1].active = true;
			Viewer.Stars[2].active = true;
			Viewer.Stars[3].active = true;
			break;
		case 4:
			Viewer.Stars[5].active = true;
			Viewer.Stars[6].active = true;
			Viewer.Stars[7].active = true;
			Viewer.Stars[8].active = true;
			break;
		case 5:
			Viewer.Stars[1].active = true;
			Viewer.Stars[2].active = true;
			Viewer.Stars[3].active = true;
			Viewer.Stars[4].active = true;
			Viewer.Stars[0].active = true;
			break;
		}
	}

	public void getSqlData()
	{
		// Gets the levelup row through the item's levelup_id; the last row wins, and with no match
		// SoulInfo keeps its previous value.
		string q = "SELECT * FROM sg_levelup WHERE id =(SELECT levelup_id FROM sg_item WHERE id=" + soulId + ")";
		SQLiteQuery sQLiteQuery = new SQLiteQuery(_root.ConnDBInc.DB, q);
		while (sQLiteQuery.Step())
		{
			SoulInfo = sQLiteQuery.GetOneData();
		}
		sQLiteQuery.Release();
	}

	public JSONNode getQueryResult()
	{
		return SoulInfo;
	}

	/// <summary>
	/// Adds the soul's id and experience, recomputes the progress within the current level as
	/// setSoulInfo does, then walks the later levels up to lv100. Each level whose cumulative cost
	/// is strictly below progress + addExp raises the previewed gain. Example: progress 50, addExp
	/// 400, lv3=300, lv4=400: 450 &gt; 300 gives "+1", then 450 ≤ 700 stops.
	/// </summary>
	public void setAddedExpInfo(Goods goods)
	{
		sacrificeSouls.Add(goods.getId());
		int strengthexps = goods.getStrengthexps();
		int num = 0;
		JSONNode itemInfoById = _root.BagDataInc.getItemInfoById(goods.getItemId().ToString());
		if (itemInfoById != null)
		{
			num = itemInfoById["sellexp"].AsInt;
		}
		addExp += num + strengthexps;
		int num2 = 0;
		int num3 = gotExp;
		JSONNode queryResult = getQueryResult();
		for (int i = 0; i < soulStrengthLevel; i++)
		{
			string text = "lv" + (i + 1);
			num2 += queryResult[text].AsInt;
			num3 = gotExp - num2;
		}
		int num4 = num3 + addExp;
		int num5 = 0;
		for (int i = soulStrengthLevel + 1; i < 101; i++)
		{
			string text2 = "lv" + i;
			num5 += queryResult[text2].AsInt;
			Viewer.ExpAddT.active = true;
			Viewer.ExpAddValue.text = "+" + addExp;
			// The ratio is measured against the next level's cost only, so it can exceed 1 when
			// several levels are gained.
			Viewer.ExpAddSlider.value = (float)(num3 + addExp) * 1f / (float)queryResult["lv" + (soulStrengthLevel + 1)].AsInt;
			if (num4 > num5)
			{
				Viewer.LevelPlus.text = "+" + (i - soulStrengthLevel);
				Viewer.ValuePlus.text = nowValue + " +" + eachLevelPlus * (i - soulStrengthLevel);
				continue;
			}
			break;
		}
	}

	/// <summary>
	/// Mirrors setAddedExpInfo: it drops the first matching id and subtracts the same experience
	/// amount. When addExp returns to 0, it hides the preview and restores the current level and
	/// value texts.
	/// </summary>
	public void setReducedExpInfo(Goods goods)
	{
		sacrificeSouls.Remove(goods.getId());
		int strengthexps = goods.getStrengthexps();
		int num = 0;
		JSONNode itemInfoById = _root.BagDataInc.getItemInfoById(goods.getItemId().ToString());
		if (itemInfoById != null)
		{
			num = itemInfoById["sellexp"].AsInt;
		}
		addExp = addExp - num - strengthexps;
		int num2 = 0;
		int num3 = gotExp;
		JSONNode queryResult = getQueryResult();
		for (int i = 0; i < soulStrengthLevel; i++)
		{
			string text = "lv" + (i + 1);
			num2 += queryResult[text].AsInt;
			num3 = gotExp - num2;
		}
		int num4 = num3 + addExp;
		int num5 = 0;
		for (int i = soulStrengthLevel + 1; i < 101; i++)
		{
			string text2 = "lv" + i;
			num5 += queryResult[text2].AsInt;
			Viewer.ExpAddT.active = true;
			Viewer.ExpAddValue.text = "+" + addExp;
			if (addExp == 0)
			{
				Viewer.ExpAddSlider.value = 0f;
				Viewer.ExpAddT.active = false;
				Viewer.LevelPlus.text = nowLevel;
				Viewer.ValuePlus.text = nowValue;
				break;
			}
			Viewer.ExpAddSlider.value = (float)(num3 + addExp) * 1f / (float)queryResult["lv" + (soulStrengthLevel + 1)].AsInt;
			if (num4 > num5)
			{
				Viewer.LevelPlus.text = "+" + (i - soulStrengthLevel);
				Viewer.ValuePlus.text = nowValue + " +" + eachLevelPlus * (i - soulStrengthLevel);
				continue;
			}
			// If even the next level is no longer reached, the labels revert to the current values
			// rather than showing "+0".
			if (i - soulStrengthLevel == 1)
			{
				Viewer.LevelPlus.text = nowLevel;
				Viewer.ValuePlus.text = nowValue;
			}
			break;
		}
	}

	/// <summary>
	/// Tracks the items to destroy after a successful upgrade; duplicates are not checked.
	/// </summary>
	public void addSelectedSoul(C_Soul _tempCSoul)
	{
		selectedSouls.Add(_tempCSoul);
	}

	public void removeSelectedSoul(C_Soul _tempCSoul)
	{
		selectedSouls.Remove(_tempCSoul);
	}

	/// <summary>
	/// Copies strength, copper and gold from the shared user info into the top bar.
	/// </summary>
	public void setTopInfo()
	{
		JSONNode userInfo = _root.UserInfo;
		Viewer.FightPoint.text = userInfo["strength"];
		Viewer.Copper.text = userInfo["copper"];
		Viewer.Gold.text = userInfo["gold"];
	}
}
