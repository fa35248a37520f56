/*
 * Runs a logged-in Session through the hero screens with xUnit by clicking UI paths and matching
 * the rendered screen text. Each screen entry is a path followed by a quoted label, a sprite name
 * or an input value. Open logs in with the server answers from the data folder and clicks one
 * entry button. A role level other than 12 comes from rewriting the php/11-1 answer before LogIn
 * runs. Tips are matched through Text, so expected strings come from the game's own language
 * table, and a few tests replace one server answer after opening to reach a refusal path.
 */
using System.IO;
using Xunit;

// Jobs 20-30: hero list and soul combine, hero sell, hero detail, strengthen, advance, squad, swap hero,
// swap equipment, battle order, another player's lineup, famous generals.
public class HeroTests
{
	/// <summary>
	/// Logs in and presses one button, returning a session the caller must dispose. The level
	/// argument only changes the php/11-1 answer. For example, level 25 turns "level": "12" into
	/// "level": "25".
	/// </summary>
	static Session Open(string button, int level = 12)
	{
		Session s = new Session();
		// The replacement needs the file's exact spacing around the colon; if the text does not
		// match, Replace returns the answer unchanged and the role silently stays at level 12.
		if (level != 12)
			s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json")).Replace("\"level\": \"12\"", "\"level\": \"" + level + "\"");
		s.LogIn().Click(button);
		return s;
	}

	/// <summary>
	/// Looks up a tip through the client's language table, so these tests keep passing when the
	/// wording of a tip changes.
	/// </summary>
	static string Text(Session s, int code) { return s.Core.getLanguageByCode(code); }

	[Fact]
	public void Hero_list_combines_a_full_soul_and_expands_the_bag()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			Assert.Contains("V_Generals/Grid/1/Name \"Guan Yu\"", s.Screen);
			// The soul tab lists Guan Yu's soul at 10 of the 10 needed, so combining is allowed.
			s.Click("V_Generals/GeneralsSoulBtn");
			Assert.Contains("SoulGrid/0/ProgressNum \"[FF0000]10/[6a3906]10\"", s.Screen);
			s.Click("V_Generals/SoulGrid/0/MixupBtn");
			s.Shows("CombineReward(Clone)/Grid/icon/Name \"[ff6400]Guan Yu\"");
			s.Click("V_Generals/GeneralsBtn");
			// The bag holds 5 of 100 heroes before expanding; after confirming, the limit becomes
			// 105 and gold drops to 475.
			Assert.Contains("GeneralsNum \"5/100\"", s.Screen);
			s.Click("V_Generals/EnLargeTeamBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("GeneralsNum \"5/105\"");
			Assert.Contains("V_PeopleInfo/Gold \"475\"", s.Screen);
		}
	}

	[Fact]
	public void Selling_a_hero_removes_it_and_pays_copper()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			s.Click("V_Generals/SellBtn");
			s.Click("V_GoodsSell/ScrollGrid/0/Check");
			// Checking the first row alone already shows a 1000 copper price. The tip after
			// selling is the language text followed by that same amount.
			Assert.Contains("V_GoodsSell/SellMoney \"1000\"", s.Screen);
			s.Click("V_GoodsSell/SellBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows(Text(s, 10196) + "1000");
			Assert.DoesNotContain("Liao Hua", s.Screen);
		}
	}

	[Fact]
	public void Hero_detail_shows_stats_and_bonds_and_locks_the_hero()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			s.Click("V_Generals/Grid/1/IconBtn");
			Assert.Contains("V_HeroInfo/Heath \"4310\"", s.Screen);
			Assert.Contains("V_HeroInfo/Jiban \"[ffffff]Peach Garden Oath", s.Screen);
			// After locking, the button label starts with the language text for the locked state;
			// the check leaves the rest of the label open.
			s.Click("V_HeroInfo/UnlockBtn");
			s.Shows("UnlockBtnLabel \"" + Text(s, 10544));
		}
	}

	[Fact]
	public void Strengthening_with_a_hero_adds_exp_and_with_hero_soul_a_level()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			s.Click("V_Generals/Grid/1/StrengthBtn");
			// Feeding heroes chosen by the auto button lowers the soul still needed from 1155 to
			// 1055, which is 100 exp. Spending hero soul then raises the strengthen level to 11
			// and leaves 1845 soul.
			Assert.Contains("V_HeroStrength/NextNeedSoul \"1155\"", s.Screen);
			s.Click("V_HeroStrength/AddAutoBtn");
			s.Click("V_HeroStrength/CardStrengthBtn");
			s.Shows("V_HeroStrength/NextNeedSoul \"1055\"");
			s.Click("V_HeroStrength/JianghunBtn");
			s.Click("V_HeroStrength/JianghunStrengthBtn");
			s.Shows("V_HeroStrength/StrenghtLv \"11\"");
			Assert.Contains("V_HeroStrength/CurHeroSoul \"1845\"", s.Screen);
		}
	}

	[Fact]
	public void Advancing_raises_the_hero_and_shows_the_success_panel()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			s.Click("V_Generals/Grid/1/LvUpBtn");
			// Hp[1] is the preview after advancing. The success panel's new value, 5172, comes
			// from a second step, not from the 4741 preview.
			Assert.Contains("V_GeneralsAdvanced/Hp[1] \"4741\"", s.Screen);
			s.Click("V_GeneralsAdvanced/AdvancedBtn");
			s.Shows("AdvanceSuccessPanel(Clone)/NewProperty[1] \"5172\"");
			Assert.Contains("V_GeneralsAdvanced/Level[0] \"10 / 20\"", s.Screen);
		}
	}

	[Fact]
	public void Squad_shows_the_lineup_and_equips_and_unequips()
	{
		using (Session s = Open("V_GameMenu/BattleArrayBtn"))
		{
			Assert.Contains("V_Squad/IconGroup/IconCopyObj(Clone)#3/Icon sprite=head_3", s.Screen);
			// Property slot 3 is 485 bare, 540 with the Iron Sword from one-key equip (+55), and
			// 485 again after unloading. No exception may appear in the logs on the way.
			Assert.Contains("V_Squad/BasePropertys[3] \"485\"", s.Screen);
			s.Click("V_Squad/OneKeyEquipBtn");
			s.Shows("V_Squad/Equips[0]/Name \"[00ff00]Iron Sword\"");
			Assert.Contains("V_Squad/BasePropertys[3] \"540\"", s.Screen);
			s.Click("V_Squad/Equips[0]/IconBtn");
			s.Click("V_EquipInfo/UnloadBtn");
			s.Shows("V_Squad/BasePropertys[3] \"485\"");
			Assert.DoesNotContain("Equips[0]/Icon sprite", s.Screen);
			Assert.DoesNotContain(s.Logs, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void Swapping_a_hero_puts_the_new_one_in_the_lineup()
	{
		using (Session s = Open("V_GameMenu/BattleArrayBtn"))
		{
			s.Click("V_Squad/IconGroup/IconCopyObj(Clone)#2/IconBtn");
			s.Click("V_Squad/HeroInfoBtn");
			s.Click("V_HeroInfo/ReplaceBtn");
			// The replace list shows Liao Hua first, and choosing him puts head_4 into slot 2 and
			// shows his name as the selected hero.
			Assert.Contains("V_ChangeHero/ItemGroup/0/Name \"[00c8ff]Liao Hua\"", s.Screen);
			s.Click("V_ChangeHero/ItemGroup/0/UpBtn");
			s.Shows(Text(s, 10466));
			Assert.Contains("IconCopyObj(Clone)#2/Icon sprite=head_4", s.Screen);
			Assert.Contains("V_Squad/HeroName \"[00c8ff]Liao Hua\"", s.Screen);
		}
	}

	[Fact]
	public void Changing_equipment_wears_the_chosen_item()
	{
		using (Session s = Open("V_GameMenu/BattleArrayBtn"))
		{
			s.Click("V_Squad/Equips[0]/AddBtn");
			Assert.Contains("V_ChangeEquip/Grid/1/Name \"[00ff00]Iron Sword\"", s.Screen);
			s.Click("V_ChangeEquip/Grid/1/Btns[2]");
			s.Shows("V_Squad/Equips[0]/Name \"[00ff00]Iron Sword\"");
			// Choosing an item must also close the change-equipment panel, not just update the
			// squad.
			Assert.Null(s.Player.Find("V_ChangeEquip"));
		}
	}

	[Fact]
	public void Battle_order_shows_the_lineup_and_saves_it()
	{
		using (Session s = Open("V_GameMenu/BattleArrayBtn"))
		{
			s.Click("V_Squad/DoubtfulBtn");
			Assert.Contains("V_LineUp/HeroLineupObj[1]/2/Name \"[ff6400]Guan Yu", s.Screen);
			// Dragging Guan Yu from lineup row 1 to row 4 only sticks if closing saves it.
			// Reopening then shows him in row 4 and nothing in row 1.
			s.Player.Drag("V_LineUp/HeroLineupObj[1]/2", "V_LineUp/HeroLineupObj[4]");
			s.Click("V_LineUp/CloseBtn");
			s.Shows(Text(s, 10266));
			Assert.Null(s.Player.Find("V_LineUp"));
			s.Click("V_Squad/DoubtfulBtn");
			Assert.Contains("V_LineUp/HeroLineupObj[4]/2/Name \"[ff6400]Guan Yu", s.Screen);
			Assert.Null(s.Player.Find("V_LineUp/HeroLineupObj[1]/2"));
		}
	}

	[Fact]
	public void Another_players_lineup_opens_from_the_ranking()
	{
		using (Session s = Open("V_MainScene/RankingBtn"))
		{
			s.Shows("FightRankingItem(Clone)/IconClick");
			s.Click("V_Ranking/Grid/FightRankingItem(Clone)/IconClick");
			s.Click("V_IconInfo/CheckInfoBtn");
			// The other player's name label carries two colour tags in a row, and the check
			// expects both.
			s.Shows("V_ViewOtherSquad/OtherUserName \"[ffff00][ffffff]Zhongda\"");
			Assert.Contains("IconCopyObj(Clone)#2/Icon sprite=head_62", s.Screen);
			Assert.Contains("V_ViewOtherSquad/Equips[0]/StrengthLv \"3\"", s.Screen);
			Assert.DoesNotContain(s.Logs, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void Famous_generals_take_gifts_and_list_achievements()
	{
		// The role must be level 15 here, because at the default level 12 this button only shows
		// the unlock tip checked in the next test.
		using (Session s = Open("V_MainScene/FamousGeneralBtn", 15))
		{
			s.Shows("V_FamousGeneral/GeneralList");
			s.Click("V_FamousGeneral/GeneralList");
			s.Click("V_GeneralList/StarHeroListGrid/item0/HeroPicClick");
			// One gift adds 50 favour, taking 120/200 to 170/200. One-key favour then fills the
			// rest and the general reaches 2 stars.
			Assert.Contains("V_FamousGeneral/ExpPercent \"120/200\"", s.Screen);
			s.Click("V_FamousGeneral/GoodsGrid/item0/IconBtn");
			s.Shows("V_FamousGeneral/ExpPercent \"170/200\"");
			s.Click("V_FamousGeneral/OneKeyFavor");
			s.Shows("V_FamousGeneral/GeneralStarNum \"2\"");
			s.Click("V_FamousGeneral/GeneralAchi");
			Assert.Contains("ItemGrid/item1/FavorPercent \"4/5\"", s.Screen);
		}
	}

	[Fact]
	public void Level_and_star_limits_show_their_tips()
	{
		using (Session s = Open("V_MainScene/FamousGeneralBtn"))
		{
			// All four checks run at the default level 12, so each button hits its level or star
			// limit.
			s.Shows("unlock at level 15");
			s.Click("V_MainScene/GeneralsBtn");
			s.Click("V_Generals/Grid/3/LvUpBtn");
			s.Shows(Text(s, 10191));
			s.Click("V_Generals/Grid/2/LvUpBtn");
			s.Click("V_GeneralsAdvanced/AdvancedBtn");
			s.Shows(Text(s, 1822));
			s.Click("V_GameMenu/BattleArrayBtn");
			s.Click("V_Squad/IconGroup/IconCopyObj(Clone)#4/JiesuoBtn");
			// The slot 4 unlock tip is a language format string filled with 18.
			s.Shows(string.Format(Text(s, 10629), 18));
			s.Click("V_Squad/ZenSoulBtn");
			s.Shows(Text(s, 10465));
		}
	}

	[Fact]
	public void Nothing_chosen_shows_its_tip()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			s.Click("V_Generals/SellBtn");
			s.Click("V_GoodsSell/SellBtn");
			s.Shows(Text(s, 10192));
			s.Click("V_GoodsSell/ReturnBtn");
			s.Click("V_Generals/Grid/3/StrengthBtn");
			s.Click("V_HeroStrength/CardStrengthBtn");
			s.Shows(Text(s, 10464));
			s.Click("V_HeroStrength/AddAutoBtn");
			s.Shows(Text(s, 10463));
		}
	}

	[Fact]
	public void Refused_advance_shows_the_server_tip_and_keeps_the_hero()
	{
		using (Session s = Open("V_MainScene/GeneralsBtn"))
		{
			// The answer is replaced after login so that only the advance request fails. The tip
			// expected is the language entry with the same number as the server's code.
			s.Server.Answers["php/18-2"] = "{\"code\":1011,\"content\":{}}";
			s.Click("V_Generals/Grid/1/LvUpBtn");
			s.Click("V_GeneralsAdvanced/AdvancedBtn");
			s.Shows(Text(s, 1011));
			// The forward level stays at +0, which shows the refused advance left the hero
			// unchanged.
			Assert.Contains("V_GeneralsAdvanced/ForwardLevel[0] \"+0\"", s.Screen);
		}
	}

	[Fact]
	public void Bond_partner_joins_and_leaves_from_level_25()
	{
		// Bond slots open only at level 25, so the role level is raised for this test alone.
		using (Session s = Open("V_GameMenu/BattleArrayBtn", 25))
		{
			s.Click("V_Squad/JibanIconsL[0]/AddBtn");
			s.Click("V_ChangeHero/ItemGroup/0/UpBtn");
			s.Shows("V_Squad/JibanIconsL[0]/HeroName \"[00c8ff]Liao Hua\"");
			s.Click("V_Squad/JibanIconsL[0]/IconBtn");
			s.Click("V_HeroInfo/PutdownBtn");
			s.Shows(Text(s, 10467));
			Assert.DoesNotContain("JibanIconsL[0]/HeroName", s.Screen);
		}
	}
}
