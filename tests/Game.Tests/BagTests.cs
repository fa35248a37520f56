/*
 * Drives the game through a Session to check the bag, equipment bag, treasure, fashion and refine
 * screens, clicking interface paths and asserting on the text of s.Screen. Each test builds its
 * own Session in a using block. The setup helpers edit saved server replies under s.Server.Answers
 * before s.LogIn runs: LogIn rewrites the level and one module flag in php/11-1, and Treasures
 * also rewrites the refining level in php/13-1. Row turns a displayed name into its row's path, so
 * tests can append child names such as /Num, /Level, /Btns[n] or /IconBtn.
 */
using System.IO;
using System.Linq;
using Xunit;

// Jobs 41-54: the bag, using an item, a chest's chosen reward, selling, the equipment bag, equipment/suit/treasure details,
// equipment strengthen and wash, where-to-get, treasure strengthen and refining, the fashion wardrobe, fashion strengthen, refine.
public class BagTests
{
	// To the main screen; another level, or a module closed, through the user data.
	static Session LogIn(int level = 12, string closed = "none") { return LogIn(new Session(), level, closed); }
	/// <summary>
	/// Both edits are exact text replacements on the file's JSON, so they only take effect while
	/// the file holds "level": "12" and "&lt;closed&gt;": true with that spacing. For example,
	/// LogIn(18) writes "level": "18", and LogIn(12, "bag") turns "bag": true into "bag": false.
	/// With the default "none", the second Replace changes nothing unless the file has a "none" key
	/// set to true.
	/// </summary>
	static Session LogIn(Session s, int level, string closed = "none")
	{
		s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json"))
			.Replace("\"level\": \"12\"", "\"level\": \"" + level + "\"").Replace("\"" + closed + "\": true", "\"" + closed + "\": false");
		// The edited reply is stored before logging in, so the login reads the changed level and
		// module flags.
		return s.LogIn();
	}

	// The path of the list row that shows this name.
	static string Row(Session s, string name)
	{
		// First below throws InvalidOperationException when no line matches. The quoted label is
		// therefore checked through Shows before the screen is searched.
		s.Shows(name + "\"");
		// The "/Name \"" test and the closing quote on EndsWith make the name match the end of a
		// Name label. So "Green Dragon Blade" does not match the "Green Dragon Blade Fragment"
		// row. A name that is the tail of a longer name still matches, and the first matching line
		// wins.
		string line = s.Screen.Split('\n').First(l => l.Contains("/Name \"") && l.EndsWith(name + "\""));
		// Cuts at the first "/Name " so only the row's path is returned. For a line of the form
		// P/Name "Red Hare", the result is P.
		return line.Substring(0, line.IndexOf("/Name "));
	}

	// The treasure tab of the bag; refined: every item's refining level.
	static Session Treasures(int level = 12, string refined = "0")
	{
		Session s = new Session();
		// Replaces the "forwardlevel": "0" text with the given value, so every item in the
		// treasure list carries that refining level. The refining test passes "10" to reach the
		// top level.
		s.Server.Answers["php/13-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/13-1.json"))
			.Replace("\"forwardlevel\": \"0\"", "\"forwardlevel\": \"" + refined + "\"");
		// The 13-1 answer is set on this same session before LogIn, then the bag is opened on its
		// second tab, BtnMenuM[1].
		LogIn(s, level);
		s.Click("V_GameMenu/BagBtn");
		s.Click("V_Bag/BtnMenuM[1]");
		return s;
	}

	[Fact]
	public void Bag_lists_items_and_treasures_and_expands()
	{
		using (Session s = LogIn())
		{
			s.Click("V_GameMenu/BagBtn");
			Assert.Contains(Row(s, "Stamina Potion") + "/Num \"Owned: 5\"", s.Screen);
			s.Click("V_Bag/BtnMenuM[1]");
			Assert.Contains(Row(s, "Red Hare") + "/Level \"2\"", s.Screen);
			s.Click("V_Bag/ExpandBtn");
			// The expand prompt offers 5 slots for 25 gold. The confirm on TipsPanel below accepts
			// it.
			Assert.Contains("Expand the bag by 5 slots for 25Gold", s.Screen);
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("Bag expanded.");
			// The used count stays at 2 while the total grows by the 5 slots from the prompt.
			Assert.Contains("V_Bag/Capacity \"2/105\"", s.Screen);
		}
	}

	[Fact]
	public void Using_potions_asks_how_many_and_restores_stamina()
	{
		using (Session s = LogIn())
		{
			s.Click("V_GameMenu/BagBtn");
			s.Click(Row(s, "Stamina Potion") + "/Btns[2]");
			// Five potions are owned, so adding ten is expected to stop at 5 in the count field.
			s.Click("UseGoodPop(Clone)/PropAddTenBtn");
			Assert.Contains("UseGoodPop(Clone)/BuyPropNums \"5\"", s.Screen);
			s.Click("UseGoodPop(Clone)/PropConfirmBtn");
			s.Shows("Gained 20Stamina");
			Assert.Contains(Row(s, "Stamina Potion") + "/Num \"Owned: 4\"", s.Screen);
		}
	}

	[Fact]
	public void Chest_gives_the_chosen_reward_and_a_locked_chest_names_its_key()
	{
		using (Session s = LogIn())
		{
			s.Click("V_GameMenu/BagBtn");
			s.Click(Row(s, "Bronze Chest") + "/Btns[2]");
			// Picks the first selectable reward. The reward screen then names Advance Stone, and
			// the chest row is gone from the list.
			s.Click("ChooseInReward(Clone)/Grid/CommonIconSelect(Clone)/EnChooseBtn");
			s.Click("ChooseInReward(Clone)/GetTheRewardBtn");
			s.Shows("UseGoodsReward(Clone)/Grid/icon/Name \"[00c8ff]Advance Stone\"");
			Assert.DoesNotContain("Bronze Chest", s.Screen);
			Assert.Contains(Row(s, "Advance Stone") + "/Num \"Owned: 4\"", s.Screen);
			// The Silver Chest is expected to give a tip naming its key instead of a reward
			// choice.
			s.Click(Row(s, "Silver Chest") + "/Btns[2]");
			s.Shows("You need Silver Key");
		}
	}

	[Fact]
	public void Selling_needs_a_choice_and_pays_the_price()
	{
		using (Session s = LogIn())
		{
			s.Click("V_GameMenu/BagBtn");
			s.Click("V_Bag/SellBtn");
			// Pressing sell with nothing ticked is expected to give a tip and sell nothing.
			s.Click("V_GoodsSell/SellBtn");
			s.Shows("Choose items to sell.");
			s.Click(Row(s, "Stamina Potion") + "/Check");
			s.Click(Row(s, "Advance Stone") + "/Check");
			// 1500 is the total price of the two ticked rows. The sale message repeats it, and
			// both rows then leave the list.
			Assert.Contains("V_GoodsSell/SellMoney \"1500\"", s.Screen);
			s.Click("V_GoodsSell/SellBtn");
			s.Shows("Sold for 1500Copper");
			Assert.DoesNotContain("Stamina Potion", s.Screen);
			Assert.DoesNotContain("Advance Stone", s.Screen);
		}
	}

	[Fact]
	public void Equipment_bag_shows_its_tabs_combines_fragments_and_expands()
	{
		using (Session s = LogIn())
		{
			s.Click("V_MainScene/EquipBagBtn");
			Assert.Contains(Row(s, "Green Dragon Blade") + "/Level \"5\"", s.Screen);
			s.Click("V_EquipBag/BtnMenuM[1]");
			Assert.Contains("V_EquipBag/Capacity \"2/100\"", s.Screen);
			// Btns[1] on a fragment row combines it into the equipment. The owned count of
			// fragments afterwards is 1.
			s.Click(Row(s, "Green Dragon Blade Fragment") + "/Btns[1]");
			s.Shows("CombineReward(Clone)/Grid/icon/Name \"[ff00ff]Green Dragon Blade\"");
			Assert.Contains(Row(s, "Green Dragon Blade Fragment") + "/Num \"Owned: 1\"", s.Screen);
			s.Click("V_EquipBag/BtnMenuM[2]");
			// The Bouns text lists four bonuses separated by a newline, written as \\n inside this
			// C# literal.
			Assert.Contains(Row(s, "Crimson Robe") + "/Bouns \"HP+500\\nAttack+50\\nDefense+30\\nMagic Defense+30\"", s.Screen);
			s.Click("V_EquipBag/ExpandBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("V_EquipBag/Capacity \"1/105\"");
		}
	}

	[Fact]
	public void Details_of_equipment_a_suit_and_a_treasure()
	{
		using (Session s = LogIn())
		{
			s.Click("V_MainScene/EquipBagBtn");
			s.Click(Row(s, "Green Dragon Blade") + "/IconBtn");
			// The strength level 5 here matches the Level "5" shown on the same row in the list.
			Assert.Contains("V_EquipInfo/StrengthLv \"Strength:5/24\"", s.Screen);
			s.Click("V_EquipInfo/CloseBtn");
			s.Click(Row(s, "Tiger Helm") + "/IconBtn");
			Assert.Contains("V_SuitEquipInfo/SuitTitle \"Tiger Suit\"", s.Screen);
			Assert.Contains("V_SuitEquipInfo/SuitName[0] \"[989692]Tiger Blade\"", s.Screen);
			s.Click("V_SuitEquipInfo/CloseBtn");
			s.Click("V_GameMenu/BagBtn");
			s.Click("V_Bag/BtnMenuM[1]");
			s.Click(Row(s, "Red Hare") + "/IconBtn");
			Assert.Contains("JibanName \"Red Hare Rider\"", s.Screen);
			Assert.Contains("V_TreasureInfo/NextProperty \"[989692]Attack+50 (Strength3)", s.Screen);
		}
	}

	[Fact]
	public void Strengthening_equipment_raises_its_level_and_a_refusal_shows_why()
	{
		using (Session s = LogIn())
		{
			s.Click("V_MainScene/EquipBagBtn");
			s.Click(Row(s, "Green Dragon Blade") + "/Btns[0]");
			// A reply with code 1011 is stored for php/13-4, so the first strengthen is refused
			// with the copper tip. The entry is removed afterwards so the second press gets the
			// normal reply.
			s.Server.Answers["php/13-4"] = "{\"code\":1011,\"content\":{}}";
			s.Click("V_EquipStrength/StrengthBtn");
			s.Shows("Not enough copper.");
			s.Server.Answers.Remove("php/13-4");
			Assert.Contains("V_EquipStrength/StrengthCost \"600\"", s.Screen);
			s.Click("V_EquipStrength/StrengthBtn");
			s.Shows("V_EquipStrength/CurStrengthLv \"Lv.6\"");
			s.Click("V_EquipStrength/CloseBtn");
			Assert.Contains(Row(s, "Green Dragon Blade") + "/Level \"6\"", s.Screen);
			// 19400 is 600 below 20000, and 600 is the cost shown before the successful press.
			Assert.Contains("V_PeopleInfo/Coin \"19400\"", s.Screen);
		}
	}

	[Fact]
	public void Washing_takes_four_stars_and_keeps_the_new_values()
	{
		// Level 18 gets past the wash lock that Closed_bag_and_locked_wash_show_their_tips hits at
		// level 12, which names level 16.
		using (Session s = LogIn(18))
		{
			s.Click("V_MainScene/EquipBagBtn");
			// Tiger Helm is expected to fall below the 4-star rule, so its wash button only opens
			// a tip.
			s.Click(Row(s, "Tiger Helm") + "/Btns[1]");
			Assert.Contains("Only equipment of 4 stars or more can be washed.", s.Screen);
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Click(Row(s, "Green Dragon Blade") + "/Btns[1]");
			Assert.Contains("V_EquipWash/WashStoneNum \"X10\"", s.Screen);
			s.Click("V_EquipWash/WashBtn");
			s.Shows("V_EquipWash/Arrows[3] sprite=up");
			// One wash takes one stone: 10 before, 9 after.
			Assert.Contains("V_EquipWash/WashStoneNum \"X9\"", s.Screen);
			s.Click("V_EquipWash/ReplaceBtn");
			s.Shows("(+25    [ff0000]Max 200");
		}
	}

	[Fact]
	public void Where_to_get_leads_to_the_copy()
	{
		using (Session s = LogIn())
		{
			s.Click("V_MainScene/EquipBagBtn");
			s.Click("V_EquipBag/BtnMenuM[1]");
			// On a fragment row Btns[0] opens the drop points, and tapping a point's background
			// leads to its copy.
			s.Click(Row(s, "Tiger Helm Fragment") + "/Btns[0]");
			s.Shows("V_PointDrop/ScrollView/DropItem(Clone)/PointName \"Point: Zhang Jiao\"");
			s.Click("V_PointDrop/ScrollView/DropItem(Clone)/BgClick");
			s.Shows("V_CopyPoint/CopyName \"Yellow Turban Rising\"");
		}
	}

	[Fact]
	public void Treasure_strengthen_opens_and_feeds_the_added_treasures()
	{
		using (Session s = Treasures())
		{
			// At the default level 12, the refining button Btns[3] is refused with the level-18
			// tip.
			s.Click(Row(s, "Red Hare") + "/Btns[3]");
			s.Shows("Treasure refining unlocks at level 18.");
			s.Click(Row(s, "Red Hare") + "/Btns[0]");
			s.Click("V_TreasureStrength/StrengthBtn");
			s.Shows("Add treasures to feed first.");
			// Strengthening before any treasure is added gives a tip. Auto-add then fills the
			// first feed slot with treasure_501001.
			s.Click("V_TreasureStrength/AutoAddBtn");
			Assert.Contains("V_TreasureStrength/AddGoodsIcons[0] sprite=treasure_501001", s.Screen);
			s.Click("V_TreasureStrength/StrengthBtn");
			s.Shows("V_TreasureStrength/StrengthLv \"+3\"");
			Assert.Contains("V_TreasureStrength/UserCoin \"5000\"", s.Screen);
			// After one strengthen, a second auto-add is expected to find nothing to add.
			s.Click("V_TreasureStrength/AutoAddBtn");
			s.Shows("No treasure can be added.");
		}
	}

	[Fact]
	public void Treasure_refining_uses_a_copy_up_to_level_10()
	{
		// Refining level "10" is the top, so the refine press only reports that the level is
		// already the highest.
		using (Session s = Treasures(18, "10"))
		{
			s.Click(Row(s, "Red Hare") + "/Btns[3]");
			s.Click("V_TreasureRefining/RefiningBtn");
			s.Shows("Already refined to the highest level.");
		}
		// A fresh session at level 18 with refining level 0 has one of the one copy needed.
		using (Session s = Treasures(18))
		{
			s.Click(Row(s, "Red Hare") + "/Btns[3]");
			Assert.Contains("V_TreasureRefining/RefineNeedNum \"[ffffff]1/1\"", s.Screen);
			s.Click("V_TreasureRefining/RefiningBtn");
			s.Shows("Refined successfully.");
			Assert.Contains("V_TreasureRefining/CurBouns \"Attack:    20\"", s.Screen);
			// After refining, the needed copy count drops to 0/1 and the text turns red.
			Assert.Contains("V_TreasureRefining/RefineNeedNum \"[ff0000]0/1\"", s.Screen);
		}
	}

	[Fact]
	public void Wardrobe_dresses_strengthens_and_takes_off_fashion()
	{
		using (Session s = LogIn())
		{
			// The wardrobe is reached from the battle array, not from the bag.
			s.Click("V_GameMenu/BattleArrayBtn");
			s.Click("V_Squad/FashionDressBtn");
			s.Click("V_FashionDress/FashionHouseBtn");
			Assert.Contains("V_FashionDressHouse/FashionGuid/FashionItem(Clone)/FashionName \"Crimson Robe\"", s.Screen);
			s.Click("V_FashionDressHouse/CloseBtn");
			s.Click("V_FashionDress/AddFashionDressBtn");
			s.Shows("V_FashionList/FashionListGrid/FashionItem(Clone)/FashionIcon sprite=dress_14001");
			s.Click("V_FashionList/FashionListGrid/FashionItem(Clone)/LoadEquipBtn");
			s.Shows("V_FashionDress/FashionDressName \"Crimson Robe\"");
			Assert.DoesNotContain("V_FashionList", s.Screen);
			s.Click("V_FashionDress/StrengthBtn");
			s.Click("V_FashionStrength/StrengthBtn");
			// Strengthening the fashion costs copper, leaving 19000. The level shown in
			// V_FashionDress becomes +1.
			s.Shows("V_FashionStrength/Copper \"19000\"");
			s.Click("V_FashionStrength/ReturnBtn");
			Assert.Contains("V_FashionDress/FashionLevel \"+1\"", s.Screen);
			s.Click("V_FashionDress/DisChargeBtn");
			// After the fashion is taken off, the add button is expected back and the fashion name
			// label is gone.
			s.Shows("V_FashionDress/AddFashionDressBtn [click]");
			Assert.DoesNotContain("V_FashionDress/FashionDressName ", s.Screen);
		}
	}

	[Fact]
	public void Fashion_strengthen_from_the_equipment_bag_spends_essence()
	{
		using (Session s = LogIn())
		{
			s.Click("V_MainScene/EquipBagBtn");
			s.Click("V_EquipBag/BtnMenuM[2]");
			s.Click(Row(s, "Crimson Robe") + "/Btns[0]");
			// The after-value 550 becomes the current value once strengthened, and 18 essence
			// remain.
			Assert.Contains("V_FashionStrength/Attrs_After[0] \"550\"", s.Screen);
			s.Click("V_FashionStrength/StrengthBtn");
			s.Shows("V_FashionStrength/RemainEssence \"18\"");
			Assert.Contains("V_FashionStrength/Attrs_Currnet[0] \"550\"", s.Screen);
			s.Click("V_FashionStrength/ReturnBtn");
			s.Shows("V_PeopleInfo/Coin \"19000\"");
		}
	}

	[Fact]
	public void Refine_turns_chosen_equipment_and_a_treasure_into_rewards()
	{
		using (Session s = LogIn())
		{
			s.Click("V_MainScene/RefineBtn");
			// Refining with nothing chosen gives a tip. TypeAddBtns[1] then fills a slot with
			// Green Dragon Blade.
			s.Click("V_Refine/RefineBtn");
			s.Shows("Choose something to refine.");
			s.Click("V_Refine/TypeAddBtns[1]");
			Assert.Contains("V_Refine/IconLabels[1] \"[ff00ff]Green Dragon Blade\"", s.Screen);
			s.Click("V_Refine/RefineBtn");
			s.Shows("RewardMC(Clone)/Title \"Refine rewards\"");
			// The copper shown after the equipment refine is 21000.
			Assert.Contains("V_Refine/Copper \"21000\"", s.Screen);
			s.Click("RewardMC(Clone)/CloseBtn");
			s.Click("V_Refine/TabBtns[1]");
			s.Click("V_Refine/TypeAddBtns[1]");
			// On the second tab nothing can be added by TypeAddBtns[1], so the treasure is chosen
			// through RebornAddBtn and the third tab of V_RefineChoose.
			s.Shows("Nothing to refine.");
			s.Click("V_Refine/RebornAddBtn");
			s.Click("V_RefineChoose/TabBtns[2]");
			s.Click("V_RefineChoose/Grid/GoodItem(Clone)/Check");
			s.Click("V_RefineChoose/ConfirmBtn");
			// The rebirth cost for the chosen treasure is 20.
			Assert.Contains("V_Refine/RebornCost \"20\"", s.Screen);
			s.Click("V_Refine/RebornBtn");
			s.Shows("RewardMC(Clone)/Title \"Rebirth rewards\"");
		}
	}

	[Fact]
	public void Closed_bag_and_locked_wash_show_their_tips()
	{
		// The "bag" flag is switched off, so the bag button is expected to show a tip and not open
		// V_Bag.
		using (Session s = LogIn(12, "bag"))
		{
			s.Click("V_GameMenu/BagBtn");
			// The expected tip is fetched from the game's language table by code, not written out.
			s.Shows(s.Core.getLanguageByCode(10071));
			Assert.DoesNotContain("V_Bag", s.Screen);
			s.Click("V_MainScene/EquipBagBtn");
			s.Click(Row(s, "Green Dragon Blade") + "/Btns[1]");
			s.Shows("Refinement unlocks at level 16.");
			Assert.DoesNotContain("V_EquipWash", s.Screen);
		}
	}

	[Fact]
	public void Sell_list_puts_the_most_stars_first()
	{
		// Logs in with the saved user data unchanged, skipping LogIn's edits.
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/EquipBagBtn");
			s.Click("V_EquipBag/SellBtn");
			// The second row's Stars label is checked first, so both rows are listed before their
			// values are compared: 3 stars first, then 2.
			s.Shows("V_GoodsSell/ScrollGrid/1/Stars");
			Assert.Contains("V_GoodsSell/ScrollGrid/0/Stars \"3\"", s.Screen);
			Assert.Contains("V_GoodsSell/ScrollGrid/1/Stars \"2\"", s.Screen);
		}
	}
}
