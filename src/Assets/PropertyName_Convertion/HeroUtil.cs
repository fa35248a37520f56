/*
 * Static helpers that turn table data into display strings and compute hero and item stats. Rows
 * come from the scene's MainCore through root, and item strings are split by StringUtil.str2Array
 * into "type|value|..." entries. Hero stats run through caculate, which adds base and growth,
 * outfitAdds (goodsAdds and treasureAdds), destiny and dress bonuses, then multiplies by team bond
 * percentages from profitAdds. Nothing is cached; each call re-reads tables and bag data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJSON;

//武将、物品的显示与属性计算
public class HeroUtil
{
	private static MainCore root
	{
		// Resolved from SceneConfig on every access.
		get { return SceneConfig.instance()._root; }
	}

	#region 显示

	//玩家头像: 0女 1男
	public static string getUserIconSpriteName(int gender)
	{
		return gender == 0 ? "nvzhu" : "nanzhu";
	}

	//玩家名字颜色: 男蓝 女紫(同人物信息界面)
	public static string getUserNameColor(int gender)
	{
		// Reuses the star colour scale: gender 1 takes the 4-star colour, any other value the
		// 5-star colour.
		return root.getTextColorByStars(gender == 1 ? 4 : 5);
	}

	//国家图标, 五星以上用金色
	public static string getNationSpriteName(int nation, int stars)
	{
		// Above 4 stars the gold suffix is added, e.g. nation 2 at 5 stars gives "nation_2_gold",
		// at 4 stars "nation_2".
		return "nation_" + nation + (4 < stars ? "_gold" : string.Empty);
	}

	public static string getSquadIconBgSpriteName(int stars)
	{
		// Stars are 1-based, the colour tables 0-based.
		return ColorBgUtil.getBgColor2ByIndex(stars - 1);
	}

	public static string getEquipIconBgSprite(int stars)
	{
		return ColorBgUtil.getBgColor1ByIndex(stars - 1);
	}

	//卡牌背景图(CardBackGround/)
	public static string getRoleIconBgTexture(int color)
	{
		// Clamped to 1..7, e.g. 9 gives "card_bg_7" and 0 gives "card_bg_1".
		return "card_bg_" + Mathf.Clamp(color, 1, 7);
	}

	public static Color bgColor(int color)
	{
		return ColorBgUtil.getColorBgIndex(color);
	}

	//物品类型名: sg_code 12000 + 类型*10 (+ 装备、宝物的部位)
	public static string getGoodTypeLabelByType(int type, int category)
	{
		// Only types 1 and 11 add the category, e.g. type 1 category 3 gives 12013, type 5 gives
		// 12050.
		return root.getLanguageByCode(12000 + type * 10 + (type == 1 || type == 11 ? category : 0));
	}

	//属性名: 1生命 4物防 5法防 6统帅 7武力 8智力 9攻击 29最终伤害 30最终免伤
	public static string getBounsNameByType(int type)
	{
		if (type == 1)
		{
			return root.getLanguageByCode(10105);
		}
		// Types 4..9 map to consecutive codes 10106..10111, and 29 and 30 to 10555 and 10556;
		// other types get an empty name, and the bonus texts still print "+value" after it.
		if (3 < type && type < 10)
		{
			return root.getLanguageByCode(10102 + type);
		}
		if (type == 29 || type == 30)
		{
			return root.getLanguageByCode(10526 + type);
		}
		return string.Empty;
	}

	#endregion

	#region 数据

	//武将表(sg_hero)里的一行, 没有时为空
	public static JSONNode getRoleUserInfoByHeroId(int heroId)
	{
		JSONNode node = root.getData("sg_hero", heroId.ToString());
		// A missing row gives an empty JSONClass so callers can index it without null checks.
		return node != null ? node : new JSONClass();
	}

	public static Hero loadHeroInfoById(string heroId)
	{
		return root.heroService.LoadSampleById(heroId);
	}

	public static JSONNode getAllData(string table)
	{
		// Reads every row of the table and releases the query before returning.
		SQLiteQuery query = new SQLiteQuery(ConnDB.ins.DB, "SELECT * FROM " + table);
		JSONNode data = query.GetAllData();
		query.Release();
		return data;
	}

	//强化到下一级所需经验: sg_levelup 的 lv(等级+1) 列; 主角(国家0)同玩家等级(id 2), 其余 id = 100 + 武将类型
	public static int strengthNeedExp(int type, int nation, int level)
	{
		// The protagonist (nation 0) uses id 2, others 100 + type, read at the next level; e.g.
		// type 3 at level 10 reads id 103, level 11.
		return M_PeopleInfo.getLevelData(nation == 0 ? 2 : 100 + type, level + 1);
	}

	//加上 exp 经验后能到的等级, 不超过玩家等级
	public static int getHeroNextLvByUseExp(Hero hero, int exp)
	{
		int level = hero.getStrengthlevel();
		int maxLevel = root.UserInfo["level"].AsInt;
		exp += hero.getStrengthexp();
		int need = strengthNeedExp(hero.getType(), hero.getNation(), level);
		// Adds the stored exp, then levels while the need is positive, affordable and below the
		// player level, carrying the rest; e.g. 20 stored + 100 with needs 50 then 80 gains one
		// level with 70 left. A need of 0 stops the loop.
		while (0 < need && need <= exp && level < maxLevel)
		{
			exp -= need;
			level++;
			need = strengthNeedExp(hero.getType(), hero.getNation(), level);
		}
		return level;
	}

	//强化材料: 星级、等级、资质低的在前
	public static List<Hero> sortFunction(List<Hero> list)
	{
		if (list == null)
		{
			return null;
		}
		// Returns a new list ordered ascending by stars, then strength level, then quality; LINQ
		// ordering keeps ties in input order.
		return list.OrderBy(h => h.getStars()).ThenBy(h => h.getStrengthlevel()).ThenBy(h => h.getQuality()).ToList();
	}

	//按星级(mode 1)再按强化等级排序, desc 为从高到低(背包的顺序), 否则从低到高
	public static List<Goods> goodsListSort(List<Goods> list, int mode, bool desc = false)
	{
		if (list == null)
		{
			return null;
		}
		// With any mode other than 1 every item gets star key 0, so only strength level orders
		// them.
		System.Func<Goods, int> stars = g => mode == 1 ? g.getStars() : 0;
		if (desc)
		{
			return list.OrderByDescending(stars).ThenByDescending(g => g.getStrengthlevel()).ToList();
		}
		return list.OrderBy(stars).ThenBy(g => g.getStrengthlevel()).ToList();
	}

	#endregion

	#region 物品属性

	//当前属性文字, 如 "攻击+120"
	public static void calculate_equip_bouns(Goods good)
	{
		List<string> lines = new List<string>();
		foreach (string[] a in StringUtil.str2Array(good.getAbilitydata()))
		{
			int type = int.Parse(a[0]);
			lines.Add(getBounsNameByType(type) + "+" + (int)goodsAdds(good, type));
		}
		good.setBouns(string.Join("\n", lines));
	}

	//每强化一级增加的属性
	public static string calculate_equip_eachLv_add(Goods good)
	{
		List<string> lines = new List<string>();
		foreach (string[] a in StringUtil.str2Array(good.getAbilitydata()))
		{
			if (2 < a.Length)
			{
				// Growth is stored in hundredths, e.g. 250 shows +2.5; entries without a growth
				// column are skipped.
				lines.Add(getBounsNameByType(int.Parse(a[0])) + "+" + int.Parse(a[2]) * 0.01f);
			}
		}
		return string.Join("\n", lines);
	}

	//宝物强化解锁的属性 sg_treasure.unlockabilitydata "等级|类型|值", 已解锁的为绿色
	public static string calculate_treasure_unlock_bouns(Goods good)
	{
		List<string> lines = new List<string>();
		JSONNode data = root.getData("sg_treasure", good.getItemId().ToString());
		if (data != null)
		{
			foreach (string[] a in StringUtil.str2Array(data["unlockabilitydata"]))
			{
				// Unlock levels above the good's strength level get the grey tag, reached ones the
				// green tag; the line ends with label 10143 and the unlock level.
				string color = good.getStrengthlevel() < int.Parse(a[0]) ? "[989692]" : "[00ff00]";
				lines.Add(color + getBounsNameByType(int.Parse(a[1])) + "+" + a[2] + " (" + root.getLanguageByCode(10143) + a[0] + ")");
			}
		}
		return string.Join("\n", lines);
	}

	//物品某类属性: abilitydata "类型|基础|成长"(每级加成长的百分之一) + 洗练 washdata "类型|值|待替换"
	private static float goodsAdds(Goods good, int type)
	{
		float value = 0;
		foreach (string[] a in StringUtil.str2Array(good.getAbilitydata()))
		{
			if (int.Parse(a[0]) == type)
			{
				// Each matching entry adds base + growth/100 * strength level, e.g. "9|100|250" at
				// level 4 gives 100 + 2.5*4 = 110; wash values are skipped when getBackId() is
				// "-1".
				value += int.Parse(a[1]) + (2 < a.Length ? int.Parse(a[2]) * 0.01f * good.getStrengthlevel() : 0);
			}
		}
		if (good.getBackId() != "-1")
		{
			foreach (string[] a in StringUtil.str2Array(good.getWashdata()))
			{
				if (int.Parse(a[0]) == type)
				{
					value += int.Parse(a[1]);
				}
			}
		}
		return value;
	}

	//宝物的解锁属性与精炼属性(refineabilitydata "类型|值" * 精炼等级)
	private static float treasureAdds(Goods good, int type)
	{
		float value = 0;
		JSONNode data = root.getData("sg_treasure", good.getItemId().ToString());
		if (data == null)
		{
			return 0;
		}
		foreach (string[] a in StringUtil.str2Array(data["unlockabilitydata"]))
		{
			// Unlock bonuses count once the strength level reaches their level.
			if (int.Parse(a[1]) == type && int.Parse(a[0]) <= good.getStrengthlevel())
			{
				value += int.Parse(a[2]);
			}
		}
		// A single refine pair is read, value times forward level; fewer than two parts adds
		// nothing.
		string[] refine = data["refineabilitydata"].Value.Split('|');
		if (1 < refine.Length && int.Parse(refine[0]) == type)
		{
			value += int.Parse(refine[1]) * good.getForwardlevel();
		}
		return value;
	}

	#endregion

	#region 武将属性

	//天命 destinydata [[类型, 值], ...], 统帅/武力/智力按百倍存
	public static float getDestinyAdds(JSONNode destinydata, int type)
	{
		float value = 0;
		if (destinydata == null)
		{
			return 0;
		}
		for (int i = 0; i < destinydata.Count; i++)
		{
			if (destinydata[i][0].AsInt == type)
			{
				value += destinydata[i][1].AsFloat;
			}
		}
		// For the three attributes in isPercent the sum is divided by 100, e.g. 350 becomes 3.5;
		// other types return the plain sum.
		return isPercent(type) ? value / 100f : value;
	}

	//时装 dressdata [[时装id, 背包id, 强化等级], ...]; index 为 sg_dress.attr 里的第几项(0生命 1攻击 2物防 3法防 4统帅 5武力 6智力)
	public static float getDressAdds(JSONNode dressdata, int index)
	{
		float value = 0;
		if (dressdata == null)
		{
			return 0;
		}
		for (int i = 0; i < dressdata.Count; i++)
		{
			JSONNode data = root.getData("sg_dress", dressdata[i][0].Value);
			// Missing dress rows or empty attr are skipped; each dress's attributes at its level
			// come from getGrowAttrByLevel, and the entry at index is added when not null.
			if (data == null || data["attr"].Value == string.Empty)
			{
				continue;
			}
			string[] attrs = FashionDao.getGrowAttrByLevel(data["attr"], data["growattr"], dressdata[i][2].AsInt);
			if (attrs[index] != null)
			{
				value += int.Parse(attrs[index]);
			}
		}
		return value;
	}

	//cur 为 false 时是预览(进阶后等), 与当前同样算上阵容里生效的缘分, 前后数值才可比
	public static int caculate_hp(Hero hero, List<Hero> team, bool cur = true)
	{
		// Hit points: stat type 1, dress slot 0, the two health factors as base and growth.
		return caculate(hero, team, 1, 0, hero.getHealthfactor1(), hero.getHealthfactor2());
	}

	public static int caculate_atk(Hero hero, List<Hero> team, bool cur = true)
	{
		// Attack uses quality as its per-level growth.
		return caculate(hero, team, 9, 1, hero.getAttackbase(), hero.getQuality());
	}

	public static int caculate_def(Hero hero, List<Hero> team, bool cur = true)
	{
		return caculate(hero, team, 4, 2, hero.getPhysicaldefensebase(), hero.getPhysicaldefensegrow());
	}

	public static int caculateMagicDef(Hero hero, List<Hero> team, bool cur = true)
	{
		return caculate(hero, team, 5, 3, hero.getMagicaldefensebase(), hero.getMagicaldefensegrow());
	}

	//(基础 + 成长 * (等级-1)) * (1 + 进阶等级/10) + 装备、宝物、战魂、天命、时装, 再乘缘分百分比
	private static int caculate(Hero hero, List<Hero> team, int type, int dressIndex, float baseValue, float grow)
	{
		// E.g. base 100, grow 10, level 5, forward 3: (100 + 40) * 1.3 = 182 before flat bonuses;
		// 20% bonds then give 218.4, truncated to 218. A null team skips bonds.
		float value = (baseValue + grow * (hero.getStrengthlevel() - 1)) * (1 + hero.getForwardlevel() / 10f);
		value += outfitAdds(hero.getEquipdata(), type) + outfitAdds(hero.getTreasuredata(), type) + outfitAdds(hero.getFightsouldata(), type);
		value += getDestinyAdds(hero.getDestinydata(), type) + getDressAdds(hero.getDressdata(), dressIndex);
		if (team != null)
		{
			value *= 1 + profitAdds(hero, team, type) / 100f;
		}
		return (int)value;
	}

	//身上的装备/宝物/战魂 [[物品id, 背包id, 强化等级], ...]
	private static float outfitAdds(JSONNode list, int type)
	{
		float value = 0;
		if (list == null)
		{
			return 0;
		}
		for (int i = 0; i < list.Count; i++)
		{
			// Looks up the bag item by back id; if absent or holding another item, a sample of the
			// item id gets the listed strength level, and entries with no sample are skipped.
			Goods good = root.BagDataInc.getGoodsById(list[i][1].AsInt);
			if (good == null || good.getItemId() != list[i][0].AsInt)
			{
				good = root.BagDataInc.LoadSampleById(list[i][0].Value);
				if (good == null)
				{
					continue;
				}
				good.setStrengthLevel(list[i][2].AsInt);
			}
			//战魂(类型 13)按 基础 + 等级 * 成长, 同 M_SoulItem; 装备宝物按 goodsAdds
			string[] soul = good.getType() == 13 ? good.getAbilitydata().Split('|') : null;
			// Type 13 abilitydata is one "type|base|grow" triple with no hundredths scaling, e.g.
			// "7|50|5" at level 3 gives 65; other goods use goodsAdds, and treasures also add
			// treasureAdds.
			value += soul == null ? goodsAdds(good, type) : (2 < soul.Length && int.Parse(soul[0]) == type ? int.Parse(soul[1]) + good.getStrengthlevel() * int.Parse(soul[2]) : 0);
			if (good.getType() == HTYPEConst.Treasure)
			{
				value += treasureAdds(good, type);
			}
		}
		return value;
	}

	//缘分: sg_profit 的 condition 全部满足时, abilitydata "类型|百分比" 生效
	private static float profitAdds(Hero hero, List<Hero> team, int type)
	{
		float value = 0;
		string ids = hero.getProfitIds();
		if (string.IsNullOrEmpty(ids))
		{
			return 0;
		}
		// A bond counts only when isJiBan, summed over its conditions, reaches the number of
		// conditions; its matching percentages are then added, and caculate divides them by 100.
		foreach (string id in ids.Split(','))
		{
			JSONNode data = root.getData("sg_profit", id);
			if (data == null)
			{
				continue;
			}
			string[] conditions = data["condition"].Value.Split(',');
			int count = 0;
			foreach (string condition in conditions)
			{
				count += root.heroService.isJiBan(condition.Split('|'), team, hero);
			}
			if (count < conditions.Length)
			{
				continue;
			}
			foreach (string[] a in StringUtil.str2Array(data["abilitydata"]))
			{
				if (int.Parse(a[0]) == type)
				{
					value += int.Parse(a[1]);
				}
			}
		}
		return value;
	}

	private static bool isPercent(int type)
	{
		return type == (int)KAPPGood.Attribute.BOUTS || type == (int)KAPPGood.Attribute.JINGZHI || type == (int)KAPPGood.Attribute.PARRY;
	}

	#endregion
}
