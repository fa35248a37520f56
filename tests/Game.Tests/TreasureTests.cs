/*
 * Drives the game client through a Session whose server returns stored answers, and checks the
 * treasure hall: tabs and combining, the rob list and its single and ten-fight robs, the truce and
 * the piece info panel. Hall builds each session and walks it from login to the hall, after
 * optionally rewriting text in the stored php/11-1 user data. RobList takes such a session on to
 * the list of lords holding the missing hoof. Each test disposes its session when done.
 */
using System.IO;
using Xunit;

// Jobs 106-110: the treasure rob hall (tabs, combining), the opponent list and its rob fight, the rob x10 settlement,
// the truce, the piece info.
public class TreasureTests
{
	/// <summary>
	/// Info is the piece info panel, Hoof the icon prefix that these tests use as the missing
	/// Shadow Steed hoof, Rows the rob list entries and Truce the truce panel.
	/// </summary>
	const string Info = "V_Treasure/PieceInfoParentMc/PieceInfoMC(Clone)/", Hoof = "V_Treasure/ContentGrid/0/IconMC(Clone)#3/",
		Rows = "V_TreasureRobList/Grid/RobItem(Clone)", Truce = "V_Treasure/PieceInfoParentMc/AvoidWarMC(Clone)/";

	// From the start through the activity hall to the treasure hall; the user data with `from` changed to `to`.
	static Session Hall(string from = null, string to = null)
	{
		Session s = new Session();
		// With no from, the stored answer stays as it is. Replace changes every occurrence, and
		// the new answer is set before LogIn and the clicks that follow it.
		if (from != null)
			s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json")).Replace(from, to);
		s.LogIn();
		s.Click("V_Announce/EntergameBtn");
		s.Click("V_GameMenu/ActivityBtn");
		s.Click("V_Activity/PlunderBtn");
		return s;
	}

	// The lords to rob of the missing Shadow Steed hoof.
	static Session RobList(Session s)
	{
		s.Click(Hoof + "IconBtn");
		s.Click(Info + "RobBtn");
		// Waits for the Sima Yi row, so callers start on a filled list.
		s.Shows(Rows + "#3/Name \"Sima Yi\"");
		return s;
	}

	[Fact]
	public void Hall_lists_treasures_by_tab_and_combines_a_full_set()
	{
		using (Session s = Hall())
		{
			s.Shows("V_Treasure/ContentGrid/0/Name \"[00c8ff]Shadow Steed\"");
			Assert.Contains("V_Treasure/ContentGrid/0/IconMC(Clone)/Num \"2\"", s.Screen);
			// Counts before combining; the second set's piece here has 1, and the check after the
			// combine expects 0.
			Assert.Contains("V_Treasure/ContentGrid/1/IconMC(Clone)#2/Num \"1\"", s.Screen);
			s.Click("V_Treasure/IconGrid/icon1/IconBtn");
			s.Click("V_Treasure/CombineBtn");
			s.Shows("V_TreasureInfo/EquipName \"[ff00ff]Dilu\"");
			// Combining used up the piece, so its count goes from 1 to 0.
			Assert.Contains("V_Treasure/ContentGrid/1/IconMC(Clone)#2/Num \"0\"", s.Screen);
			s.Click("V_TreasureInfo/CloseBtn");
			s.Click("V_Treasure/TabBtns[1]");
			Assert.Contains("V_Treasure/ContentGrid/1/Name \"[ff00ff]Book of Changes\"", s.Screen);
			s.Click("V_Treasure/BackBtn");
			s.Shows("V_Activity/PlunderBtn");
		}
	}

	[Fact]
	public void Robbing_a_lord_wins_the_piece_in_a_fight()
	{
		using (Session s = RobList(Hall()))
		{
			Assert.Contains(Rows + "/Probability \"[00c8ff]High chance\"", s.Screen);
			Assert.Contains(Rows + "#3/Probability \"[ff00ff]Low chance\"", s.Screen);
			s.Click(Rows + "/RobBtn");
			s.Shows("V_PvpWin/RobGoodsName \"Shadow Steed Hoof\"");
			s.Click("V_PvpWin/ConfirmBtn");
			s.Shows(Hoof + "Num \"1\"");
			Assert.DoesNotContain("V_TreasureRobList", s.Screen);
		}
	}

	[Fact]
	public void A_lost_rob_returns_to_the_list_and_rob_again_fights_anew()
	{
		using (Session s = RobList(Hall()))
		{
			// The #2 lord is the one these tests expect to beat the player.
			s.Click(Rows + "#2/RobBtn");
			s.Shows("V_PvpLose/EnemyName \"Bandit Chief\"");
			s.Click("V_PvpLose/ConfirmBtn");
			// After the loss the list is shown again, starting with the same first row.
			s.Shows(Rows + "/Name \"Yellow Turban\"");
			s.Click(Rows + "/RobBtn");
			s.Shows("V_PvpWin/RobOnceTime");
			// Keeps the first fight's model so the wait below can tell a new fight from it by
			// reference.
			M_PvpWin first = s.Model<M_PvpWin>("C_PvpWin");
			s.Click("V_PvpWin/RobOnceTime");
			// Passes only once C_PvpWin holds a model other than first.
			s.Until(() => s.Model<M_PvpWin>("C_PvpWin") is M_PvpWin m && m != first, "a second fight");
			s.Shows("V_PvpWin/RobGoodsName \"Shadow Steed Hoof\"");
		}
	}

	[Fact]
	public void Rob_ten_times_settles_the_fights_and_gives_the_lucky_rewards()
	{
		// Raises vip from 1 to 3, one way the lock tip at 158 names for rob x10.
		using (Session s = RobList(Hall("\"vip\": \"1\"", "\"vip\": \"3\"")))
		{
			s.Click(Rows + "/RobTenBtn");
			s.Shows("V_TreasureRobSettlement/RobCount \"3\"");
			Assert.Contains("V_TreasureRobSettlement/Grid/Item(Clone)#3/Copper \"300\"", s.Screen);
			// Endurance after the ten-fight rob reads 14 of 30.
			Assert.Contains("V_TreasureRobList/Endrance \"14/30\"", s.Screen);
			s.Click("V_TreasureRobSettlement/ConfirmBtn");
			s.Shows("SignInRewardMC(Clone)/Grid/icon/Nums \"500\"");
			s.Click("SignInRewardMC(Clone)/ConfirmBtn");
			s.Shows(Hoof + "Num \"1\"");
			Assert.DoesNotContain("V_TreasureRob", s.Screen);
		}
	}

	[Fact]
	public void Rob_ten_lost_at_the_first_fight_says_so_and_returns_to_the_list()
	{
		using (Session s = RobList(Hall("\"vip\": \"1\"", "\"vip\": \"3\"")))
		{
			s.Click(Rows + "#2/RobTenBtn");
			s.Shows("V_TreasureRobSettlement/Tips \"Rob failed.\"");
			s.Click("V_TreasureRobSettlement/ConfirmBtn");
			Assert.DoesNotContain("V_TreasureRobSettlement", s.Screen);
			Assert.Contains(Rows + "/Name \"Yellow Turban\"", s.Screen);
		}
	}

	[Fact]
	public void A_truce_token_starts_a_truce()
	{
		using (Session s = Hall())
		{
			s.Click("V_Treasure/AvoidWarBtn");
			Assert.Contains(Truce + "PropNum \"2\"", s.Screen);
			// The answer is changed only after the truce panel opens, so later reads of user data
			// report 3600 seconds of truce left.
			s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json"))
				.Replace("\"truceremainseconds\": \"0\"", "\"truceremainseconds\": \"3600\"");
			s.Click(Truce + "AvoidWarCardBtn");
			s.Shows("Truce started: no one can rob you.");
			// Checks only the start of the countdown text, since its seconds may differ.
			s.Shows("V_Treasure/FreeTime \"Truce ends in: 0");
			Assert.Contains("V_Treasure/PropNum \"1\"", s.Screen);
			Assert.DoesNotContain(Truce, s.Screen);
		}
	}

	[Fact]
	public void Piece_info_shows_an_owned_piece_and_offers_to_rob_a_missing_one()
	{
		using (Session s = Hall())
		{
			s.Click("V_Treasure/ContentGrid/0/IconMC(Clone)/IconBtn");
			s.Shows(Info + "Name \"[00c8ff]Shadow Steed Mane\"");
			Assert.Contains(Info + "Nums \"2\"", s.Screen);
			Assert.DoesNotContain(Info + "RobBtn", s.Screen);
			s.Click(Info + "CloseBtn");
			Assert.DoesNotContain(Info, s.Screen);
			s.Click(Hoof + "IconBtn");
			Assert.Contains(Info + "RobBtn", s.Screen);
		}
	}

	[Fact]
	public void A_low_level_missing_pieces_and_a_locked_rob_ten_show_their_tips()
	{
		// Level 11 is one below the level 12 that the tip names; this session is disposed at once.
		using (Session s = Hall("\"level\": \"12\"", "\"level\": \"11\""))
			s.Shows("Treasure rob unlocks at level 12.");
		// With the stock vip of 1, rob x10 shows its lock tip instead of fighting.
		using (Session s = RobList(Hall()))
		{
			s.Click(Rows + "/RobTenBtn");
			s.Shows("Rob x10 unlocks at level 38 or VIP 3.");
			s.Click("V_TreasureRobList/BackBtn");
			s.Click("V_Treasure/CombineBtn");
			s.Shows("Not enough pieces to combine.");
		}
	}
}
