/*
 * Drives the PK tournament screens end to end through a Session, checking only the rendered screen
 * text. Hall and Pk build the server's answers from the stored user (11-1) and tournament (34-1)
 * files, edited by plain string replacement, before the login and clicks that request them. Pk can
 * be called again mid-test, ahead of the push or countdown that makes the client ask again, so the
 * next answer reports the new stage. Result checks a fight result screen and confirms it, and each
 * caller then asserts which screen the game returned to.
 */
using System;
using System.IO;
using Xunit;

// Jobs 88-96: the PK tournament from the activity hall: prepare (90), sign-up (88), bracket (89), finals (91), cheer (92),
// reports (93), rewards (94), silver pool (95), rules (96); its fights and replays end on the PK result screen.
public class PkTests
{
	// The hall's PK button at this stage of the tournament; pk edits the 34-1 answer.
	static Session Hall(string status, int level = 55, string copper = "20000", Func<string, string> pk = null, string closed = "none")
	{
		// Each Replace only changes something if the stored 11-1 text holds exactly that
		// substring, such as level "12" or copper "20000"; otherwise that part of the answer
		// passes through unchanged. The closed argument flips one module flag from true to false,
		// e.g. "championship" turns "championship": true into false, which the test at the first
		// Fact expects to show "Not open yet."; the default "none" flips only a key by that name.
		Session s = new Session();
		s.Server.Answers["php/11-1"] = Read(s, "11-1").Replace("\"level\": \"12\"", "\"level\": \"" + level + "\"")
			.Replace("\"copper\": \"20000\"", "\"copper\": \"" + copper + "\"").Replace("\"" + closed + "\": true", "\"" + closed + "\": false");
		// The tournament answer is registered before LogIn and the hall clicks, so the first
		// tournament request already sees the chosen status.
		Pk(s, status, pk);
		s.LogIn();
		s.Click("V_GameMenu/ActivityBtn");
		s.Click("V_Activity/LeiTaiPKBtn");
		return s;
	}

	/// <summary>
	/// Reads the stored file afresh on every call, so each Pk starts from the unedited tournament
	/// data and drops any edit made by an earlier pk function.
	/// </summary>
	static string Read(Session s, string code) { return File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json")); }

	// The tournament's state from now on.
	static void Pk(Session s, string status, Func<string, string> pk = null)
	{
		// The status swap only works because the stored file's status is "prepare"; the pk
		// function then edits this already-swapped text.
		string t = Read(s, "34-1").Replace("\"status\": \"prepare\"", "\"status\": \"" + status + "\"");
		s.Server.Answers["php/34-1"] = pk == null ? t : pk(t);
	}

	// The last two seats free.
	static string Free(string t) { return t.Replace("\"20031\", \"20032\"]", "\"0\", \"0\"]"); }

	/// <summary>
	/// Waits for the given text on the result screen, then confirms it; callers assert afterwards
	/// which screen and tab the game went back to.
	/// </summary>
	static void Result(Session s, string names)
	{
		s.Shows(names);
		s.Click("V_PkFightResult/SureBtn");
	}

	[Fact]
	public void Hall_opens_the_tournament_from_level_55_while_the_module_is_on()
	{
		// Level 54 is one below the unlock level, so the hall button gives the level tip instead
		// of opening the tournament.
		using (Session s = Hall("prepare", level: 54))
			s.Shows("\"Unlocks at level 55.\"");
		using (Session s = Hall("prepare", closed: "championship"))
			s.Shows("\"Not open yet.\"");
	}

	[Fact]
	public void Prepare_shows_the_last_champions_and_opens_the_sign_up_when_its_countdown_ends()
	{
		// Cutting the countdown from 3600 to 30 seconds lets it run out within the session's wait,
		// and the check below only expects an "00:00:" prefix.
		using (Session s = Hall("prepare", pk: t => t.Replace("\"remainseconds\": \"3600\"", "\"remainseconds\": \"30\"")))
		{
			s.Shows("V_PKPrepare/ChampionNameLevel[0] \"Lu Bu\\nlv.65\"");
			Assert.Contains("V_PKPrepare/ChampionNameLevel[1] \"Liu Bei\\nlv.61\"", s.Screen);
			Assert.Contains("V_PKPrepare/CompeteLeftOpenTime \"00:00:", s.Screen);
			// While the answer still says "prepare", the sign-up button refuses with a tip.
			s.Click("V_PKPrepare/EnteringBtn");
			s.Shows("\"Not open yet.\"");
			// The answer is switched before the countdown ends, so what the screen gets once the
			// countdown is over reports the sign-up stage.
			Pk(s, "final32");
			s.Until(() => !s.Screen.Contains("CompeteLeftOpenTime"), "the countdown's end");
			s.Click("V_PKPrepare/EnteringBtn");
			// All 32 seats are taken in the unedited final32 data; Free is what empties the last
			// two.
			s.Shows("V_PKSignup/SignupNum \"32/32\"");
		}
	}

	[Fact]
	public void Sign_up_takes_a_free_seat_for_copper_and_lists_all_and_my_reports()
	{
		// Zhou Tai of area S3 finds the tournament at its sign-up, two seats free
		using (Session s = new Session().LogIn(3, 0))
		{
			s.Click("V_GameMenu/ActivityBtn");
			s.Click("V_Activity/LeiTaiPKBtn");
			// This role's own stored data has two seats free, so items 30 and 31 are the open
			// seats.
			s.Shows("V_PKSignup/SignupNum \"30/32\"");
			Assert.Contains("V_PKSignup/MyState \"Not signed up\"", s.Screen);
			Assert.Contains("item0/FightDes \"[00ffff]Sima Yi[ff0000] defeated [00ffff]Sun Quan in battle  \"", s.Screen);
			s.Click("V_PKSignup/OwnerFightReport");
			Assert.Contains("item0/FightDes \"[00ffff]Zhou Yu[ff0000] fended off [00ffff]Kongming  \"", s.Screen);
			Assert.DoesNotContain("item1/FightDes", s.Screen);
			// Signing up costs 55000 copper: the balance goes from 200000 to 145000, as the check
			// further down shows.
			s.Click("V_PKSignup/SignupGrid/signupItem30/SignupBtn");
			s.Shows("TipPanel(Clone)/Content \"Sign up for 55000 copper?\"");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("V_PKSignup/MyState \"Signed up\"");
			Assert.Contains("V_PKSignup/SignupNum \"31/32\"", s.Screen);
			Assert.Contains("V_PKSignup/Copper \"145000\"", s.Screen);
			// Once signed up, the cooldown-clearing button is no longer clickable.
			Assert.DoesNotContain("ClearChallengeTime [click]", s.Screen);
			// A second seat is refused, and an occupied seat (item 3) cannot be challenged by a
			// player who has signed up.
			s.Click("V_PKSignup/SignupGrid/signupItem31/SignupBtn");
			s.Shows("\"Already signed up.\"");
			s.Click("V_PKSignup/SignupGrid/signupItem3/SignupBtn");
			s.Shows("\"Signed-up players cannot challenge.\"");
		}
	}

	[Fact]
	public void Challenging_a_seat_fights_for_it_and_returns_to_my_reports()
	{
		// Copper is raised to 200000 so the 55000 challenge fee can be paid.
		using (Session s = Hall("final32", copper: "200000"))
		{
			// The own-reports tab is chosen first; the sprite check after the replay proves the
			// fight returns to that same tab.
			s.Click("V_PKSignup/OwnerFightReport");
			s.Click("V_PKSignup/SignupGrid/signupItem3/SignupBtn");
			s.Shows("\"Challenge this seat for 55000 copper?\"");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			Result(s, "V_PkFightResult/RightName \"Sima Yi\"");
			s.Shows("V_PKSignup/OwnerFightReport sprite=ban_028");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Sign_up_waits_out_the_cooldown_which_gold_clears_and_needs_copper()
	{
		// Free opens the last two seats and a 300-second cooldown blocks signing up until gold
		// clears it.
		using (Session s = Hall("final32", pk: t => Free(t).Replace("\"remaincooldownseconds\": \"0\"", "\"remaincooldownseconds\": \"300\"")))
		{
			s.Click("V_PKSignup/SignupGrid/signupItem30/SignupBtn");
			s.Shows("\"Wait for the cooldown.\"");
			s.Click("V_PKSignup/ClearChallengeTime");
			s.Shows("TipsPanelT(Clone)/Content \"Clear the cooldown for ");
			s.Click("TipsPanelT(Clone)/ConfirmBtn");
			// Clearing the cooldown leaves 200 gold and a zero countdown; a second clear is
			// refused as there is nothing left to clear.
			s.Shows("V_PKSignup/Gold \"200\"");
			Assert.Contains("V_PKSignup/ChallengeCD \"00:00:00\"", s.Screen);
			s.Click("V_PKSignup/ClearChallengeTime");
			s.Shows("\"No challenge cooldown to clear.\"");
			// With the default 20000 copper the 55000 fee cannot be paid, so the sign-up fails
			// after confirming.
			s.Click("V_PKSignup/SignupGrid/signupItem30/SignupBtn");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("\"Not enough copper.\"");
		}
	}

	[Fact]
	public void Pushes_add_a_sign_up_report_start_the_bracket_and_end_the_tournament()
	{
		using (Session s = Hall("final32"))
		{
			// Waiting for item2 means the three stored reports are listed, so the pushed report
			// must appear as item3.
			s.Shows("V_PKSignup/ReportListGrid/item2");
			s.Server.Push("10001", "Socket_34_2", "{\"code\":0,\"content\":{\"attacker\":[\"20001\"],\"defender\":[\"20002\"],\"attacker_user_id\":\"20001\","
				+ "\"winner_user_id\":\"20001\",\"attackerinfo\":{\"nickname\":\"Cao Cao\"},\"defenderinfo\":{\"nickname\":\"Liu Bei\"}}}");
			s.Shows("item3/FightDes \"[00ffff]Cao Cao[ff0000] defeated [00ffff]Liu Bei in battle  \"");
			// Pk runs before each push so that what the client reloads after the push already
			// reports the round of 16, then the return to "prepare".
			Pk(s, "final16");
			s.Server.Push("10001", "Socket_34_1", "{\"code\":0,\"content\":{}}");
			s.Shows("V_PKDetail/CompeteNow \"Round of 16\"");
			Pk(s, "prepare");
			s.Server.Push("10001", "Socket_34_4", "{\"code\":0,\"content\":{}}");
			s.Shows("V_PKPrepare/EnteringBtn");
		}
	}

	[Fact]
	public void Bracket_shows_each_group_and_a_replay_returns_to_that_group()
	{
		using (Session s = Hall("final04"))
		{
			// In final04 the bracket shows the current round; TeamsBtn[3] switches to the fourth
			// group, whose first player is Zhang He.
			s.Shows("V_PKDetail/PlayersName[3] \"Sima Yi\"");
			Assert.Contains("V_PKDetail/PlayersName[9] \"Zhou Yu\"", s.Screen);
			Assert.Contains("V_PKDetail/CompeteNow \"Round of 4\"", s.Screen);
			s.Click("V_PKDetail/TeamsBtn[3]");
			Assert.Contains("V_PKDetail/PlayersName[0] \"Zhang He\"", s.Screen);
			s.Click("V_PKDetail/SeeFightDetails[0]");
			Result(s, "V_PkFightResult/RightName \"Xu Huang\"");
			// After the replay the fourth group is still selected and still lists Zhang He.
			s.Shows("V_PKDetail/TeamsBtn[3] sprite=ban_028");
			Assert.Contains("V_PKDetail/PlayersName[0] \"Zhang He\"", s.Screen);
		}
	}

	[Fact]
	public void Finals_show_the_champion_a_final_replay_the_bracket_review_and_a_squad()
	{
		// At "end" the prepare screen already shows the new champion, and entering opens the
		// finals screen instead of the sign-up.
		using (Session s = Hall("end"))
		{
			s.Shows("V_PKPrepare/ChampionNameLevel[0] \"Sima Yi\\nlv.63\"");
			s.Click("V_PKPrepare/EnteringBtn");
			s.Shows("V_PKOver/PlayersName[6] \"Sima Yi\"");
			Assert.Contains("V_PKOver/PlayersName[5] \"Pang Tong\"", s.Screen);
			Assert.Contains("V_PKOver/CompeteOver \"Unrivalled\"", s.Screen);
			s.Click("V_PKOver/SeeFightDetails[2]");
			Result(s, "V_PkFightResult/RightName \"Pang Tong\"");
			// The review button opens the bracket, and ReturnBtn goes back to the finals screen,
			// where headBtns[6] opens the squad of the player in slot 6.
			s.Click("V_PKOver/PKDetailReviewBtn");
			s.Shows("V_PKDetail/PlayersName[10] \"Sima Yi\"");
			s.Click("V_PKDetail/ReturnBtn");
			s.Click("V_PKOver/headBtns[6]");
			s.Shows("V_ViewOtherSquad/OtherUserName \"[ffff00][ffffff]Sima Yi\"");
		}
	}

	[Fact]
	public void Cheering_bets_copper_on_a_semifinalist_once_and_counts_the_fans()
	{
		// Copper is raised to 300000 so the 110000 bet on Xu Chu can be paid.
		using (Session s = Hall("final02", copper: "300000"))
		{
			s.Click("V_PKOver/BetBtns[1]");
			s.Shows("V_PKCheer/BetDes \"Bet 110000        copper on Xu Chu?\"");
			Assert.Contains("V_PKCheer/BetPlayerHead sprite=head_61", s.Screen);
			s.Click("V_PKCheer/ConfirmBtn");
			s.Shows("V_PKOver/BetBtns[1] sprite=checked");
			Assert.DoesNotContain("V_PKCheer", s.Screen);
			// The pushed fan count for user 20011 lands on GetBets[1], the slot of the
			// semifinalist just bet on.
			s.Server.Push("10001", "Socket_34_3", "{\"code\":0,\"content\":{\"guessuserinfo\":{\"user_id\":\"20011\",\"userinfo\":{\"guessnums\":\"23\"}}}}");
			s.Shows("V_PKOver/GetBets[1] \"23\"");
			// A second bet, even on another player, is refused.
			s.Click("V_PKOver/BetBtns[2]");
			s.Click("V_PKCheer/ConfirmBtn");
			s.Shows("\"You already placed a bet.\"");
		}
	}

	[Fact]
	public void Cheering_needs_copper_and_the_semifinal_stage()
	{
		// With the default 20000 copper the bet cannot be paid; at final01 the semifinals are
		// over, so the bet button refuses before any dialog.
		using (Session s = Hall("final02"))
		{
			s.Click("V_PKOver/BetBtns[0]");
			s.Click("V_PKCheer/ConfirmBtn");
			s.Shows("\"Not enough copper to bet.\"");
		}
		using (Session s = Hall("final01"))
		{
			s.Click("V_PKOver/BetBtns[0]");
			s.Shows("\"Betting is only open during the semifinals.\"");
		}
	}

	[Fact]
	public void Reports_list_all_and_mine_and_a_replay_returns_to_them()
	{
		using (Session s = Hall("final01"))
		{
			// The reports list starts with all fights; OwnerReport narrows it to one item, and its
			// sprite shows the tab is selected.
			s.Click("V_PKOver/PKReportBtn");
			s.Shows("V_PKReoprt/ReportListGrid/item2/FightNum \"Round of 16\"");
			Assert.Contains("item0/NameLeft \"Sima Yi\"", s.Screen);
			s.Click("V_PKReoprt/OwnerReport");
			Assert.Contains("V_PKReoprt/OwnerReport sprite=ban_028", s.Screen);
			Assert.DoesNotContain("item1/", s.Screen);
			s.Click("V_PKReoprt/ReportListGrid/item0/SeeFightProgress");
			// After the replay the own-reports list is shown again, with the finals screen still
			// open behind it.
			Result(s, "V_PkFightResult/LeftText sprite=lost");
			s.Shows("V_PKReoprt/ReportListGrid/item0/NameLeft \"Kongming\"");
			Assert.Contains("V_PKOver/PlayersName[4] \"Sima Yi\"", s.Screen);
			s.Click("V_PKReoprt/CloseBtn");
			Assert.DoesNotContain("V_PKReoprt", s.Screen);
		}
	}

	[Fact]
	public void Rewards_list_the_prizes_of_each_rank()
	{
		using (Session s = Hall("prepare"))
		{
			// The rewards list shows one row per rank group; the fourth row is Top 32, and item
			// names carry their color tag.
			s.Click("V_PKPrepare/PKRewardsBtn");
			s.Shows("V_PKRewards/RewardsListGrid/item3/RewardType \"Top 32\"");
			Assert.Contains("item0/ItemGrid/item0/Nums \"200000\"", s.Screen);
			Assert.Contains("item0/ItemGrid/item2/Name \"[00c8ff]Advance Stone\"", s.Screen);
			s.Click("V_PKRewards/CloseBtn");
			Assert.DoesNotContain("V_PKRewards", s.Screen);
		}
	}

	[Fact]
	public void Silver_pool_shares_the_last_tournament_s_copper()
	{
		using (Session s = Hall("prepare"))
		{
			// The silver pool shows the total copper and the champion's share, 400000 of 800000,
			// beside the last champion.
			s.Click("V_PKPrepare/PKSilverPoolBtn");
			s.Shows("V_PKSilverPool/TotalCopper \"800000\"");
			Assert.Contains("V_PKSilverPool/CurrentChampionCopper \"400000\"", s.Screen);
			Assert.Contains("V_PKSilverPool/ChampionNameLevel \"Lu Bu\\nlv.65\"", s.Screen);
			s.Click("V_PKSilverPool/CloseBtn");
			Assert.DoesNotContain("V_PKSilverPool", s.Screen);
		}
	}

	[Fact]
	public void Rules_open_and_close()
	{
		using (Session s = Hall("prepare"))
		{
			// The rules panel only needs to open with a clickable close button and disappear after
			// closing.
			s.Click("V_PKPrepare/PKExplainBtn");
			s.Shows("V_PKDescription/CloseBtn [click]");
			s.Click("V_PKDescription/CloseBtn");
			Assert.DoesNotContain("V_PKDescription", s.Screen);
		}
	}
}
