/*
 * Walks the cross-server contest screens against canned server answers. Match rewrites the 47-1
 * data file's stage, round and seconds left and stores the result as that request's answer, so a
 * test can move the contest on at any point. Prepare sets it before login and opens the prepare
 * screen, and Enter goes on to the bracket or the finals. Tests then click through the views and
 * check texts, sprites and which buttons carry [click], and Result confirms a replay's result
 * before the test checks where it returned.
 */
using System;
using System.IO;
using Xunit;

// Jobs 97-104 and 162: the cross-server fight from the main screen or the activity hall: prepare (97), bracket (98),
// finals (99), cheer (100), reports (101), rewards and prizes (102), round detail (103), rules (104); replays end on the result (162).
public class CrossServerTests
{
	// The contest from now on (47-1): its stage, round and seconds left in the round; edit changes the rest.
	static void Match(Session s, string status, string round = "2", string left = "300", Func<string, string> edit = null)
	{
		// Each Replace needs the file's exact spelling: every quoted "end" becomes the status,
		// round "2" becomes the round, and a roundremainseconds of "0" becomes left. For example,
		// Match(s, "final04", left: "2") gives stage final04, round 2 and 2 seconds.
		string t = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/47-1.json")).Replace("\"end\"", "\"" + status + "\"")
			.Replace("\"round\": \"2\"", "\"round\": \"" + round + "\"").Replace("\"roundremainseconds\": \"0\"", "\"roundremainseconds\": \"" + left + "\"");
		// edit works on the already rewritten text, and its result replaces any earlier answer for
		// php/47-1.
		s.Server.Answers["php/47-1"] = edit == null ? t : edit(t);
	}

	static Session Prepare(string status, string round = "2", string left = "300", Func<string, string> edit = null)
	{
		Session s = new Session();
		Match(s, status, round, left, edit);
		s.LogIn();
		s.Click("V_MainScene/CrossWarBtn");
		s.Shows("V_CrossServerFightPrepare/thirdLevel");
		return s;
	}

	// The bracket (final16/08/04) or the finals (final02/01/end) through the prepare screen.
	static Session Enter(string status, string round = "2", string left = "300")
	{
		Session s = Prepare(status, round, left);
		s.Click("V_CrossServerFightPrepare/goinBtn");
		// Only the slot label and the opening quote are matched, so this fits PlayersName[0] on
		// the bracket and on the finals alike.
		s.Shows("PlayersName[0] \"");
		return s;
	}

	static void Result(Session s, string text)
	{
		s.Shows(text);
		s.Click("V_CrossServerFightResult/SureBtn");
	}

	[Fact]
	public void Prepare_shows_the_last_top_three_and_lets_in_once_the_contest_runs()
	{
		using (Session s = Prepare("prepare"))
		{
			Assert.Contains("V_CrossServerFightPrepare/ChampionNameLevel[0] \"Lu Bu\\nlv.65\"", s.Screen);
			Assert.Contains("secondLevel \"Liu Bei\\nlv.61\"", s.Screen);
			Assert.Contains("thirdLevel \"Sun Quan\\nlv.62\"", s.Screen);
			s.Shows("CompeteLeftOpenTime \"00:59:");
			// While the countdown shows, goinBtn is refused with "Not open yet.". The edit then
			// turns "3600" into "0" with stage final16, and after a refresh the countdown label is
			// gone and entry opens the Round of 16.
			s.Click("V_CrossServerFightPrepare/goinBtn");
			s.Shows("\"Not open yet.\"");
			Match(s, "final16", edit: t => t.Replace("\"3600\"", "\"0\""));
			s.Click("V_CrossServerFightPrepare/refreshBtn");
			s.Until(() => !s.Screen.Contains("CompeteLeftOpenTime"), "the refreshed contest");
			s.Click("V_CrossServerFightPrepare/goinBtn");
			s.Shows("V_CrossServerFight/CompeteNow \"Round of 16\"");
		}
	}

	[Fact]
	public void Main_screen_needs_the_module_while_the_hall_always_opens_it()
	{
		using (Session s = new Session())
		{
			// matchfight false in the 11-1 answer closes the module for the main-screen button,
			// while the activity hall path still reaches the prepare screen.
			s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json")).Replace("\"matchfight\": true", "\"matchfight\": false");
			s.LogIn();
			s.Click("V_MainScene/CrossWarBtn");
			s.Shows("\"This feature is not open yet.\"");
			s.Click("V_GameMenu/ActivityBtn");
			s.Click("V_Activity/CrossServerFightBtn");
			s.Shows("V_CrossServerFightPrepare/thirdLevel \"Sun Quan\\nlv.62\"");
		}
	}

	[Fact]
	public void Sign_up_costs_copper_and_is_offered_only_until_signed_up()
	{
		// Only the first answer carries "30032" in place of the "10001" that ends a list, which
		// leaves signUpBtn on screen. Match then restores the unedited answer, and after sign-up
		// the test expects copper 15000 and the button gone.
		using (Session s = Prepare("prepare", edit: t => t.Replace("\"10001\"]", "\"30032\"]")))
		{
			Match(s, "prepare");
			s.Click("V_CrossServerFightPrepare/signUpBtn");
			s.Shows("V_CrossServerFightPrepare/Copper \"15000\"");
			s.Until(() => !s.Screen.Contains("signUpBtn"), "the sign-up button to go");
		}
	}

	[Fact]
	public void Bracket_shows_each_group_with_its_winners()
	{
		using (Session s = Enter("final04"))
		{
			s.Shows("V_CrossServerFight/PlayersName[9] \"Zhou Yu\"");
			Assert.Contains("V_CrossServerFight/PlayersName[0] \"Cao Cao\"", s.Screen);
			Assert.Contains("V_CrossServerFight/PlayersLevel[0] \"Power: 90000\"", s.Screen);
			Assert.Contains("V_CrossServerFight/CompeteNow \"Round of 4\"", s.Screen);
			Assert.Null(s.Player.Find("V_CrossServerFight/PlayersWin[1]"));
			// Choosing group 3 sets its tab sprite to ban_028 and refills slots 7 and 9 with that
			// group's players.
			s.Click("V_CrossServerFight/TeamsBtn[3]");
			Assert.Contains("V_CrossServerFight/TeamsBtn[3] sprite=ban_028", s.Screen);
			Assert.Contains("V_CrossServerFight/PlayersName[7] \"Kongming\"", s.Screen);
			Assert.Contains("V_CrossServerFight/PlayersName[9] \"Cao Hong\"", s.Screen);
			s.Click("V_CrossServerFight/ReturnBtn");
			s.Shows("V_CrossServerFightPrepare/goinBtn");
		}
	}

	[Fact]
	public void Bracket_round_end_brings_the_finals_where_the_review_waits_for_the_first_round()
	{
		// Two seconds are left in the round. Match then moves the contest to final02 round 1, and
		// the finals screen must appear without a click, with prizes[1] clickable, no prizes[2]
		// and the review button not yet clickable.
		using (Session s = Enter("final04", left: "2"))
		{
			Match(s, "final02", round: "1");
			s.Shows("V_CrossServerFightOver/PlayersName[3] \"Cao Hong\"");
			Assert.Contains("V_CrossServerFightOver/prizes[1] [click]", s.Screen);
			Assert.DoesNotContain("prizes[2]", s.Screen);
			Assert.DoesNotContain("PKDetailReviewBtn [click]", s.Screen);
			s.Click("V_CrossServerFightOver/prizes[1]");
			s.Shows("V_CrossServerFightCheer/name[1] \"Cao Hong\"");
		}
	}

	[Fact]
	public void First_bracket_round_without_time_left_asks_for_the_contest_once_per_wait()
	{
		using (Session s = Enter("final04", round: "1", left: "0"))
		{
			int asked = 0;
			// Counts 47-1 requests over 140 frames of 0.05 s, each with a 5 ms real pause. One to
			// four requests are allowed, so the screen must not ask every frame. Interlocked keeps
			// the count right if Log runs on another thread.
			s.Server.Log = l => { if (l.StartsWith("php 47-1 ")) System.Threading.Interlocked.Increment(ref asked); };
			for (int i = 0; i < 140; i++) { UnityEngine.Engine.Frame(0.05f); System.Threading.Thread.Sleep(5); }
			Assert.InRange(asked, 1, 4);
		}
	}

	[Fact]
	public void Finals_show_the_last_four_the_champion_and_review_the_bracket()
	{
		using (Session s = Enter("end", left: "0"))
		{
			s.Shows("V_CrossServerFightOver/PlayersName[6] \"Xiahou Dun\"");
			Assert.Contains("V_CrossServerFightOver/PlayersName[3] \"Cao Hong\"", s.Screen);
			Assert.Contains("V_CrossServerFightOver/PlayersName[4] \"Xu Chu\"", s.Screen);
			Assert.Contains("V_CrossServerFightOver/CompeteOver \"Contest over\"", s.Screen);
			s.Click("V_CrossServerFightOver/PKDetailReviewBtn");
			s.Shows("V_CrossServerFight/PlayersName[10] \"Zhou Yu\"");
			s.Click("V_CrossServerFight/ReturnBtn");
			s.Shows("V_CrossServerFightOver/PlayersName[6]");
		}
	}

	[Fact]
	public void Cheering_bets_copper_on_one_side_unless_the_server_refuses()
	{
		using (Session s = Enter("final16", round: "1"))
		{
			s.Click("V_CrossServerFight/TeamsBtn[3]");
			// The cheer view from group 3 pits Kongming against Lu Meng for 30000 copper.
			// choicePoint[0] turns to radio_s, and confirm closes the view.
			s.Click("V_CrossServerFight/zhuwei[3]");
			s.Shows("V_CrossServerFightCheer/name[1] \"Kongming\"");
			Assert.Contains("V_CrossServerFightCheer/name[0] \"Lu Meng\"", s.Screen);
			Assert.Contains("V_CrossServerFightCheer/costMoney \"30000\"", s.Screen);
			s.Click("V_CrossServerFightCheer/choicePoint[0]");
			Assert.Contains("choicePoint[0] sprite=radio_s", s.Screen);
			s.Click("V_CrossServerFightCheer/confirm");
			Assert.DoesNotContain("V_CrossServerFightCheer", s.Screen);
			// The bet request now answers code 10380, so the second bet is refused with the copper
			// message, and the prepare screen later shows 12500 copper.
			s.Server.Answers["php/47-4"] = "{\"code\":10380,\"content\":{}}";
			s.Click("V_CrossServerFight/zhuwei[0]");
			s.Click("V_CrossServerFightCheer/confirm");
			s.Shows("\"Not enough copper to bet.\"");
			s.Click("V_CrossServerFight/ReturnBtn");
			s.Shows("V_CrossServerFightPrepare/Copper \"12500\"");
		}
	}

	[Fact]
	public void Reports_of_a_group_list_its_fights_and_a_replay_returns_to_the_bracket()
	{
		using (Session s = Enter("final04"))
		{
			s.Click("V_CrossServerFight/PKReportBtn");
			s.Shows("V_CrossServerFightReoprt/ReportListGrid/item2/NameLeft \"Sun Quan\"");
			Assert.Contains("item0/FightNum \"Semifinal\"", s.Screen);
			Assert.Contains("item1/FightNum \"Round of 16\"", s.Screen);
			Assert.DoesNotContain("item3/", s.Screen);
			s.Click("V_CrossServerFightReoprt/ReportListGrid/item1/SeeFightProgress");
			// Replaying item1 ends on a result whose right side lost, and confirming it returns to
			// the bracket.
			Result(s, "V_CrossServerFightResult/rightText sprite=lost");
			s.Shows("V_CrossServerFight/PlayersName[0] \"Cao Cao\"");
		}
	}

	[Fact]
	public void Rewards_list_the_rank_prizes_mine_to_claim_once_and_my_bets()
	{
		using (Session s = Enter("end", left: "0"))
		{
			s.Click("V_CrossServerFightOver/PKRewardsBtn");
			s.Shows("V_CrossServerReward/RewardsListGrid/item3/RewardType \"Top 32\"");
			Assert.Contains("item0/ItemGrid/item2/Name \"[00c8ff]Advance Stone\"", s.Screen);
			s.Click("V_CrossServerReward/CloseBtn");
			// In the personal rewards only item0 can be claimed; claiming it shows 70000 copper
			// and leaves no claim button.
			s.Click("V_CrossServerFightOver/personalReward");
			s.Shows("V_CrossServerFightReward/rewardListGrid/item1/name \"Cao Hong\"");
			Assert.Contains("item0/rewardTitle \"Round of 16\"", s.Screen);
			Assert.DoesNotContain("item1/getRewardBtn", s.Screen);
			s.Click("V_CrossServerFightReward/rewardListGrid/item0/getRewardBtn");
			s.Shows("V_CrossServerFightOver/Copper \"70000\"");
			Assert.DoesNotContain("getRewardBtn", s.Screen);
			s.Click("V_CrossServerFightReward/CloseBtn");
			// Of the bets, item0 won +50000 and can be claimed, while item1 lost and has no claim
			// button. Its zhanbaoBtn[0] replays the fight, and confirming returns to the finals.
			s.Click("V_CrossServerFightOver/prizesBtn");
			s.Shows("V_CrossServerFightPrizes/rewardListGrid/item1/loseWin sprite=lost");
			Assert.Contains("item0/Profitloss \"+50000\"", s.Screen);
			Assert.Contains("item0/getRewardBtn [click]", s.Screen);
			Assert.DoesNotContain("item1/getRewardBtn", s.Screen);
			s.Click("V_CrossServerFightPrizes/rewardListGrid/item1/zhanbaoBtn[0]");
			Result(s, "V_CrossServerFightResult/LeftName \"Xu Chu\"");
			s.Shows("V_CrossServerFightOver/PlayersName[6]");
		}
	}

	[Fact]
	public void Round_detail_replays_each_fight_and_returns_to_its_group()
	{
		using (Session s = Enter("final16"))
		{
			s.Click("V_CrossServerFight/TeamsBtn[3]");
			// The round detail for group 3 has three fights. Replaying the first and confirming
			// returns to the bracket with group 3 still chosen.
			s.Click("V_CrossServerFight/SeeFightDetails[3]");
			s.Shows("V_CrossServerRoundDetail/seeFight[2] [click]");
			Assert.DoesNotContain("seeFight[3]", s.Screen);
			s.Click("V_CrossServerRoundDetail/seeFight[0]");
			Result(s, "V_CrossServerFightResult/RightName \"Kongming\"");
			s.Shows("V_CrossServerFight/PlayersName[7] \"Kongming\"");
			Assert.Contains("V_CrossServerFight/TeamsBtn[3] sprite=ban_028", s.Screen);
		}
	}

	[Fact]
	public void Rules_open_and_close()
	{
		using (Session s = Prepare("prepare"))
		{
			s.Click("V_CrossServerFightPrepare/explainBtn");
			s.Shows("V_CrossServerFightDescription/closeBtn [click]");
			s.Click("V_CrossServerFightDescription/closeBtn");
			Assert.DoesNotContain("V_CrossServerFightDescription", s.Screen);
		}
	}

	[Fact]
	public void Result_marks_the_loser_replays_and_returns_to_the_finals()
	{
		using (Session s = Enter("end", left: "0"))
		{
			// The full report list comes first. OwnerReport narrows it to a single fight, whose
			// result marks only the right side lost.
			s.Click("V_CrossServerFightOver/reportBtn");
			s.Shows("V_CrossServerFightReoprt/ReportListGrid/item4/NameLeft \"Ma Chao\"");
			s.Click("V_CrossServerFightReoprt/OwnerReport");
			s.Shows("V_CrossServerFightReoprt/ReportListGrid/item0/NameRight \"Kongming\"");
			Assert.DoesNotContain("item1/", s.Screen);
			s.Click("V_CrossServerFightReoprt/ReportListGrid/item0/SeeFightProgress");
			s.Shows("V_CrossServerFightResult/rightText sprite=lost");
			Assert.Contains("V_CrossServerFightResult/LeftName \"Lu Meng\"", s.Screen);
			Assert.DoesNotContain("leftText", s.Screen);
			// replayBtn is pressed through Player directly. The result view closes during the
			// replay and comes back with its pictures before SureBtn returns to the finals.
			s.Player.Click("V_CrossServerFightResult/replayBtn");
			Assert.DoesNotContain("V_CrossServerFightResult", s.Screen);
			Result(s, "V_CrossServerFightResult/rightPic sprite=pk_0003_p7");
			s.Shows("V_CrossServerFightOver/PlayersName[6]");
		}
	}
}
