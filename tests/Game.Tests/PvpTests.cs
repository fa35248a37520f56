/*
 * Plays the arena, contest, camp battle and mine war screens through a Session, asserting on
 * screen text and logs. Tests set up cases by editing saved server replies. Data parses a saved
 * php reply into a JSONNode, tests change fields in it, and the result is stored under
 * s.Server.Answers before the screen that uses it opens. Hall edits php/11-1 this way, then logs
 * in and opens the activity hall. Open, Arena and Mine press one hall button and check a known
 * label. WorkingAirship adds an own airship to php/29-1.
 */
using System.IO;
using SimpleJSON;
using Xunit;

// Jobs 85-87, 105, 111-112: arena, arena exchange, contest, camp battle, mine war, mine dragon info.
public class PvpTests
{
	/// <summary>
	/// Reads the file again on each call, so an edited copy stored in Answers never shows up in a
	/// later Data result.
	/// </summary>
	static JSONNode Data(Session s, string code) { return JSON.Parse(File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json"))); }

	// The activity hall of a role of the given level (Kongming, or Lu Xun: "V_Login/AreaListLastBtn[1]").
	static Session Hall(int level = 12, bool camp = true, string role = "V_Login/GameBtn")
	{
		Session s = new Session();
		JSONNode user = Data(s, "11-1");
		// Level and campfight are written as strings, as in the saved reply's "level": "12". Camp
		// battle is set to "true" or "false".
		user["userinfo"]["level"] = level.ToString();
		user["modules"]["campfight"] = camp ? "true" : "false";
		s.Server.Answers["php/11-1"] = user.ToString();
		// role is the login button to press. The default is V_Login/GameBtn.
		s.LogIn(role);
		// Closes the announcement, then opens the activity hall from the game menu.
		s.Click("V_Announce/EntergameBtn");
		s.Click("V_GameMenu/ActivityBtn");
		return s;
	}

	static Session Open(Session s, string btn, string shows)
	{
		// Returns the same session, so calls can be chained, as in Mine(Hall(30)) or
		// Open(Hall(14), ...).
		s.Click("V_Activity/" + btn);
		s.Shows(shows);
		return s;
	}

	static Session Arena() { return Open(Hall(), "ArenaBtn", "V_Arena/Grid/ArenaItem(Clone)/Name \"Zhou Yu\""); }
	static Session Mine(Session s) { return Open(s, "MineBtn", "V_Mineral/scrollView/DragonItem(Clone)/name \"Dong Zhuo\""); }

	// The activity hall of a level-30 role whose own airship works at the Silver Mine.
	static Session WorkingAirship()
	{
		Session s = Hall(30);
		JSONNode mines = Data(s, "29-1");
		// The parsed object replaces else.normalflying. The rest of the saved 29-1 reply stays as
		// in the file.
		mines["else"]["normalflying"] = JSON.Parse("{\"flyingstatus\":\"normal\",\"flying_id\":\"2\",\"location\":\"5\",\"remainseconds\":\"1800\",\"quantity\":\"150\","
			+ "\"maxworkseconds\":\"7200\",\"extends\":\"0\",\"helpdata\":[],\"userinfo\":{\"nickname\":\"Kongming\",\"level\":\"30\"}}");
		s.Server.Answers["php/29-1"] = mines.ToString();
		return s;
	}

	[Fact]
	public void Arena_lists_rivals_and_a_challenge_wins_and_returns_to_the_arena()
	{
		using (Session s = Arena())
		{
			Assert.Contains("V_Arena/CurLeaveTime \"Challenges left: 4\"", s.Screen);
			Assert.Contains("ArenaItem(Clone)#3/Name \"Kongming\"", s.Screen);
			// Row #3 is the player's own entry, Kongming, and it has no fight button.
			Assert.DoesNotContain("ArenaItem(Clone)#3/FightBtn", s.Screen);
			s.Click("V_Arena/Grid/ArenaItem(Clone)/FightBtn");
			s.Shows("V_PvpWin/EnemyName \"Zhou Yu\"");
			s.Click("V_PvpWin/ConfirmBtn");
			// One challenge is used, so the count goes from 4 to 3.
			s.Shows("V_Arena/CurLeaveTime \"Challenges left: 3\"");
			s.Shows("V_Arena/Grid/ArenaItem(Clone)#2/FightBtn");
			s.Click("V_Arena/Grid/ArenaItem(Clone)#2/FightBtn");
			s.Shows("V_PvpLose/EnemyName \"Lu Bu\"");
			s.Click("V_PvpLose/ConfirmBtn");
			s.Shows("V_Arena/Grid/ArenaItem(Clone)/Name");
			Assert.DoesNotContain("V_Battle", s.Screen);
			// After both the win and the loss, no log line may start with "Exception".
			Assert.DoesNotContain(s.Logs, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void Arena_ranking_tab_shows_lineups_and_the_lucky_ranks()
	{
		using (Session s = Arena())
		{
			s.Click("V_Arena/TabBtns[1]");
			s.Shows("ArenaItem(Clone)/Name \"Sima Yi\"");
			// The ranking tab lists no fight buttons. The lineup of row #3 is refused as an NPC's.
			Assert.DoesNotContain("FightBtn", s.Screen);
			s.Click("V_Arena/Grid/ArenaItem(Clone)#3/LineUpBtn");
			s.Shows("NPC lineups cannot be viewed.");
			s.Click("V_Arena/LuckyRankBtn");
			s.Shows("V_Arena/LastRankName[0] \"Zhou Yu\"");
			Assert.Contains("V_Arena/NowRanking[1] \"120\"", s.Screen);
			s.Click("V_Arena/Grid/ArenaItem(Clone)/LineUpBtn");
			s.Shows("V_ViewOtherSquad/OtherUserName \"[ffff00][ffffff]Sima Yi\"");
		}
	}

	[Fact]
	public void Arena_tries_are_bought_only_when_none_are_left()
	{
		using (Session s = Arena())
		{
			// While tries remain, the plus button only gives a tip.
			s.Click("V_Arena/PlusBtn");
			s.Shows("You still have tries left.");
			JSONNode list = Data(s, "28-5");
			// fighttimes "5" is expected to leave 0 challenges. Switching tabs away and back is
			// how the edited list reaches the screen.
			list["else"]["fighttimes"] = "5";
			s.Server.Answers["php/28-5"] = list.ToString();
			s.Click("V_Arena/TabBtns[1]");
			s.Click("V_Arena/TabBtns[0]");
			s.Shows("Challenges left: 0");
			s.Click("V_Arena/PlusBtn");
			s.Shows("TipsPanel(Clone)/Content \"Buy more  tries for 10  gold?\"");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("Challenges left: 1");
			// The bought try costs 10 gold, so gold reads 490, and one challenge is left.
			Assert.Contains("V_Arena/Gold \"490\"", s.Screen);
		}
	}

	[Fact]
	public void Arena_exchange_trades_prestige_for_an_item_and_refuses_one_above_the_level()
	{
		using (Session s = Arena())
		{
			s.Click("V_Arena/TabBtns[2]");
			s.Shows("ExchangeItem(Clone)/Name \"Stamina Potion\"");
			Assert.Contains("ExchangeItem(Clone)/NumTips \"Exchanges left today: 5\"", s.Screen);
			Assert.Contains("ExchangeItem(Clone)#2/Name \"Guan Yu\"", s.Screen);
			// The second exchange item needs level 20, above the default level 12, so it is
			// refused.
			s.Click("V_Arena/Grid/ExchangeItem(Clone)#2/ExchangeBtn");
			s.Shows("Requires level 20.");
			s.Click("V_Arena/Grid/ExchangeItem(Clone)/ExchangeBtn");
			Assert.Contains("ExchangeProp(Clone)/PropPrice \"50\"", s.Screen);
			s.Click("ExchangeProp(Clone)/PropConfirmBtn");
			s.Shows("Stamina Potion[-] x2.");
			// Prestige reads 200 after the 50-prestige exchange, and the daily count falls from 5
			// to 4.
			Assert.Contains("V_Arena/ExchangePrestige \"200\"", s.Screen);
			Assert.Contains("NumTips \"Exchanges left today: 4\"", s.Screen);
		}
	}

	[Fact]
	public void Contest_and_mine_war_show_their_level_lock_tips()
	{
		using (Session s = Hall())
		{
			// At level 12 both buttons give level tips, and neither screen opens.
			s.Click("V_Activity/FightingBtn");
			s.Shows("The contest unlocks at level 14.");
			s.Click("V_Activity/MineBtn");
			s.Shows("The resource war unlocks at level 30.");
			Assert.DoesNotContain("V_Contest", s.Screen);
			Assert.DoesNotContain("V_Mineral", s.Screen);
		}
	}

	[Fact]
	public void Contest_lists_challengers_and_a_challenge_wins_and_returns_to_the_contest()
	{
		// Level 14 is the contest's unlock level, per the tip in the test above.
		using (Session s = Open(Hall(14), "FightingBtn", "V_Contest/NickName[0] \"Zhou Yu  Lv.15\""))
		{
			Assert.Contains("V_Contest/ScoreLevel[0] \"Abyss\"", s.Screen);
			// Free challenges stand at 8 of 10.
			Assert.Contains("V_Contest/FreeChalengeTimes \"8/10\"", s.Screen);
			Assert.Contains("V_Contest/Score \"1200\"", s.Screen);
			s.Click("V_Contest/PlayerFightingBtn[0]");
			s.Shows("V_PvpWin/EnemyName \"Zhou Yu\"");
			s.Click("V_PvpWin/ConfirmBtn");
			s.Shows("V_Contest/NickName[0]");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Contest_shows_rewards_refreshes_rivals_and_takes_revenge()
	{
		using (Session s = Open(Hall(14), "FightingBtn", "V_Contest/NickName[0]"))
		{
			s.Click("V_Contest/RewardOpenBtn");
			s.Shows("RewardItem(Clone)#2/Ranking \"Rank 11-50\"");
			s.Click("V_Contest/RefreshBtn");
			s.Shows("V_Contest/NickName[0] \"Ma Chao  Lv.14\"");
			// The cooldown is matched only by its start, since the remaining time keeps changing.
			Assert.Contains("V_Contest/CoolTime \"Cooldown: 00:0", s.Screen);
			s.Click("V_Contest/SwitchBtn[1]");
			s.Click("V_Contest/EnemyGrid/EnemyItem(Clone)/RevengeBtn");
			s.Shows("V_PvpWin/EnemyName \"Zhang Jiao\"");
		}
	}

	[Fact]
	public void Contest_without_free_tries_buys_one_before_the_challenge()
	{
		using (Session s = Hall(14))
		{
			JSONNode info = Data(s, "39-1");
			// With no free tries left, a challenge first offers to buy one for 10 gold. The bought
			// try then leads to a loss against Lu Bu.
			info["assaultdata"]["remainchallengenums"] = "0";
			s.Server.Answers["php/39-1"] = info.ToString();
			Open(s, "FightingBtn", "V_Contest/FreeChalengeTimes \"0/10\"");
			s.Click("V_Contest/PlayerFightingBtn[1]");
			s.Shows("TipPanel(Clone)/Content \"Buy one more try for       [00ff00]10[-]  gold?\"");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("V_PvpLose/EnemyName \"Lu Bu\"");
		}
	}

	[Fact]
	public void Camp_battle_shows_both_camps_buys_an_attack_bonus_and_leaves_to_the_hall()
	{
		using (Session s = Open(Hall(), "CampBattleBtn", "V_CampBattle/SpriteScore \"1500\""))
		{
			// The label text carries its own colour tags around rank, name and win streak.
			Assert.Contains("V_CampBattle/RocketTop3[0] \"[F3CC05]No.1[-] [01C3FB]Lu Bu[-] [FFFF00]5[-] wins in a row\"", s.Screen);
			Assert.Contains("V_CampBattle/UserCamp \"Wei\"", s.Screen);
			Assert.Contains("V_CampBattle/StateContent \"Zhou Yu won", s.Screen);
			s.Click("V_CampBattle/AttackAddBtn");
			s.Shows("V_CampBattle/AttackAdd \"10%\"");
			// The attack bonus costs gold, 500 down to 490, and raises the bonus to 10%.
			Assert.Contains("V_CampBattle/Gold \"490\"", s.Screen);
			s.Click("V_CampBattle/RewardIntroBtn");
			s.Shows("CampRewardItem(Clone)/Ranking \"Rank 1-3\"");
			s.Click("V_CampBattle/SpriteJoinerBtn");
			s.Shows("CampBattleWinList(Clone)/mNickName \"Zhou Yu\"");
			s.Click("V_CampBattle/Return");
			// Leaving asks for confirmation, then returns to the hall with its camp battle button.
			s.Shows("TipsPanel(Clone)/Content \"Leave the camp battle?\"");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("V_Activity/CampBattleBtn");
			Assert.DoesNotContain("V_CampBattle", s.Screen);
		}
	}

	[Fact]
	public void Camp_battle_from_the_main_screen_follows_the_pushed_scores()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_Announce/EntergameBtn");
			s.Click("V_MainScene/ClassWarBtn");
			s.Shows("V_CampBattle/SpriteScore \"1500\"");
			// s.Server.Push sends a Socket_41_1 message in which camp1's total score is 1530 in
			// place of 1500. The screen is expected to follow it.
			s.Server.Push("10001", "Socket_41_1", "{\"code\":0,\"content\":{\"campinfo\":{\"fightlog\":{\"all\":[]},\"campinfo\":"
				+ "{\"camp1\":{\"totalscore\":\"1530\",\"totalstrength\":\"98000\",\"ranklist\":[]},\"camp2\":{\"totalscore\":\"1300\",\"totalstrength\":\"91000\",\"ranklist\":[]}}}}}");
			s.Shows("V_CampBattle/SpriteScore \"1530\"");
			s.Shows("V_CampBattle/UserScore \"50\"");
			s.Click("V_CampBattle/PersonalBattleStateBtn");
			Assert.Contains("V_CampBattle/StateContent \"Kongming won", s.Screen);
		}
	}

	[Fact]
	public void Camp_battle_tips_when_closed_not_started_or_short_of_gold()
	{
		// With campfight off, both the hall button and the main-screen button give tips and open
		// no camp battle.
		using (Session s = Hall(camp: false))
		{
			s.Click("V_Activity/CampBattleBtn");
			s.Shows("Camp battle is not open yet.");
			s.Click("V_GameMenu/HomeBtn");
			s.Click("V_MainScene/ClassWarBtn");
			s.Shows("This feature is not open yet.");
			Assert.DoesNotContain("V_CampBattle", s.Screen);
		}
		using (Session s = Hall())
		{
			// Code 4101 on php/41-1 is expected to give the not-started tip. The entry is removed
			// before the camp battle is opened again.
			s.Server.Answers["php/41-1"] = "{\"code\":4101,\"content\":{}}";
			s.Click("V_Activity/CampBattleBtn");
			s.Shows("The camp battle has not started yet.");
			s.Server.Answers.Remove("php/41-1");
			// Code 1010 on php/41-2 refuses the attack bonus. Gold stays at 500 and the bonus at
			// 0%.
			s.Server.Answers["php/41-2"] = "{\"code\":1010,\"content\":{}}";
			Open(s, "CampBattleBtn", "V_CampBattle/AttackAdd \"0%\"");
			s.Click("V_CampBattle/AttackAddBtn");
			s.Shows("Not enough gold.");
			Assert.Contains("V_CampBattle/Gold \"500\"", s.Screen);
		}
	}

	[Fact]
	public void Mine_war_lists_airships_and_a_raid_on_a_rivals_point_wins_and_returns()
	{
		using (Session s = Mine(Hall(30)))
		{
			Assert.Contains("DragonItem(Clone)#2/name \"Yuan Shao\"", s.Screen);
			s.Click("V_Mineral/scrollView/DragonItem(Clone)/button");
			s.Shows("V_Mineral/occupier_name \"Dong Zhuo\"");
			Assert.Contains("V_Mineral/kind \"[ffffff]Copper Mine\"", s.Screen);
			Assert.Contains("V_Mineral/helpers[0] \"Zhang Jiao\"", s.Screen);
			Assert.Contains("V_Mineral/ScrollView/Item(Clone)/name \"[ff00ff]Zhang Jiao\"", s.Screen);
			Assert.Contains("V_Mineral/ScrollView/Item(Clone)/icon sprite=nvzhu", s.Screen);
			// button6 starts the raid on the opened point. The win screen's Comfirm leads back to
			// the airship list with no V_Battle left on screen.
			s.Click("V_Mineral/button6");
			s.Shows("V_OccupyFightWin/Comfirm [click]");
			s.Click("V_OccupyFightWin/Comfirm");
			s.Shows("V_Mineral/scrollView/DragonItem(Clone)/name");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Own_airship_needs_a_chosen_mine_before_it_fights_for_that_one()
	{
		using (Session s = Mine(Hall(30)))
		{
			s.Click("V_Mineral/mineDragon");
			s.Click("V_Mineral/populist2");
			// Pressing button3 before a mine is picked in populist2 gives a tip. Picking Label#2
			// shows 3 airships left and an income of 43200 copper, and closes the drop-down.
			s.Click("V_Mineral/button3");
			s.Shows("No airships left today.");
			s.Click("V_Mineral/populist2/Drop-down List/Label#2");
			s.Shows("V_Mineral/reminedNum \"Airships left: 3\"");
			Assert.Contains("V_Mineral/profit \"Income: 43200[ffff00]Copper\"", s.Screen);
			Assert.DoesNotContain("Drop-down List", s.Screen);
			s.Click("V_Mineral/button3");
			s.Shows("V_OccupyFightLost/Comfirm [click]");
			Assert.DoesNotContain(s.Logs, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void Working_airship_collects_and_joins_a_rob_through_a_helper()
	{
		using (Session s = Mine(WorkingAirship()))
		{
			s.Click("V_Mineral/mineDragon");
			s.Shows("V_Mineral/kind \"[00ff00]Silver Mine\"");
			// With the airship working, button1 collects income, which is expected to bring copper
			// to 21000.
			s.Click("V_Mineral/button1");
			s.Shows("V_Mineral/copper \"21000\"");
			s.Click("V_Mineral/closeBtn");
			s.Click("V_Mineral/scrollView/DragonItem(Clone)/button");
			s.Click("V_Mineral/grabHelper");
			s.Click("V_Mineral/ScrollView/Item(Clone)/iconBtn");
			s.Shows("V_GrabFightWin/Comfirm [click]");
		}
	}

	[Fact]
	public void Lost_rob_shows_the_friend_team_and_comes_back_when_it_is_refused()
	{
		using (Session s = WorkingAirship())
		{
			// Takes the first stored answer under "when" in the 29-4 file and makes it the fixed
			// reply for php/29-4, so the rob through the helper ends in a loss.
			s.Server.Answers["php/29-4"] = Data(s, "29-4")["when"][0]["answer"].ToString();
			Mine(s);
			s.Click("V_Mineral/mineDragon");
			s.Click("V_Mineral/populist2");
			s.Click("V_Mineral/populist2/Drop-down List/Label#2");
			s.Shows("V_Mineral/reminedNum \"Airships left: 3\"");
			s.Click("V_Mineral/closeBtn");
			s.Click("V_Mineral/scrollView/DragonItem(Clone)/button");
			s.Click("V_Mineral/grabHelper");
			s.Click("V_Mineral/ScrollView/Item(Clone)/iconBtn");
			s.Shows("V_GrabFightLost/Comfirm [click]");
			s.Click("V_GrabFightLost/FriendTeam");
			s.Shows("V_ViewOtherSquad/OtherUserName");
			// Closing the squad view returns to the loss screen.
			s.Click("V_ViewOtherSquad/DoubtfulBtn");
			s.Shows("V_GrabFightLost/Comfirm [click]");
			// Code 10030 on php/18-20 refuses the friend-team view. The loss screen stays, and
			// V_Battle is still on screen.
			s.Server.Answers["php/18-20"] = "{\"code\":10030,\"content\":{}}";
			s.Click("V_GrabFightLost/FriendTeam");
			s.Shows("V_GrabFightLost/Comfirm [click]");
			Assert.Contains("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Mine_journal_lists_own_records_and_gold_airships_have_no_targets()
	{
		// A level-55 role logged in through AreaListLastBtn[1] opens the mine war.
		using (Session s = Mine(Hall(55, true, "V_Login/AreaListLastBtn[1]")))
		{
			s.Click("V_Mineral/journalBtn");
			// The journal lists only this role's own record, with no "Not yours." entry.
			s.Shows("V_Mineral/journal/jourbalScro/0/des \"Dong Zhuo robbed your airship.\"");
			Assert.DoesNotContain("Not yours.", s.Screen);
			s.Click("V_Mineral/goldBtn");
			// s.Until is given the condition that the screen holds no DragonItem(Clone) rows,
			// labelled "the gold airships". More targets are then asked for and none are found.
			s.Until(() => !s.Screen.Contains("DragonItem(Clone)"), "the gold airships");
			s.Click("V_Mineral/moreDragon");
			s.Shows("No targets to rob.");
		}
	}

	[Fact]
	public void Dragon_info_opened_directly_tips_on_a_closed_point_and_fights_for_it()
	{
		using (Session s = Hall(30))
		{
			// Opens C_DragonInfo directly through s.Player, not from the mine list. A closed point
			// gives a tip to the helper button, and button3 still fights for it.
			s.Player.Open("C_DragonInfo");
			s.Click("V_DragonInfo/grabHelper");
			s.Shows("This resource point is not open yet.");
			s.Click("V_DragonInfo/button3");
			s.Shows("V_OccupyFightWin/Comfirm [click]");
			s.Click("V_OccupyFightWin/Comfirm");
			s.Shows("V_Mineral/scrollView/DragonItem(Clone)/name");
		}
	}
}
