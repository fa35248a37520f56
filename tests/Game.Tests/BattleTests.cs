/*
 * Tests start fights in two ways: Stage walks the interface to a chapter-1 point and presses its
 * first fight button, while Fight registers a C_BattleProxy and sends it a get_data message built
 * from a small JSON request. Each test then follows the battle scene through its dialogue, speed
 * or skip controls to the result screen, and then back to the screen that owns the fight. Server
 * answers are changed before login or before a fight to force full-bag, error and scripted cases.
 */
using System;
using System.Globalization;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

// Jobs 149-156, 159-161, 163: the fight dispatcher, the battle scene and its script, story and dialogue, replays,
// the result screens; the first fight of a level-1 role.
public class BattleTests
{
	// From the main screen to a stage of chapter 1 and its first difficulty's fight button.
	internal static Session Stage(int point)
	{
		// Every click waits with Shows for its target first, because the chapter list and the
		// stage map are drawn only after their answers arrive.
		Session s = new Session().LogIn();
		s.Click("V_GameMenu/DuplicateBtn");
		s.Shows("V_Duplicate/ScrollviewList/0/BgClick");
		s.Click("V_Duplicate/ScrollviewList/0/BgClick");
		s.Shows("V_CopyPoint/PointParent/point" + point + "/IconBtn");
		s.Click("V_CopyPoint/PointParent/point" + point + "/IconBtn");
		s.Player.Click("V_CopyPoint/TipsPanel/PointDiffObj(Clone)/Fight[0]");
		return s;
	}

	// A fight started the way the arena, mine, PK and boss screens start theirs.
	static void Fight(Session s, string json)
	{
		s.Core.MVCManagerInc.add_control("C_BattleProxy", new C_BattleProxy());
		// Every single quote becomes a double quote, so the requests can be written without
		// escapes. As a result, no name or value in them can contain an apostrophe.
		s.Core.MVCManagerInc.send("C_BattleProxy", "get_data", JSON.Parse(json.Replace('\'', '"')));
	}

	[Fact]
	public void Stage_fight_plays_two_rounds_at_double_speed_to_the_win_screen_and_back_to_the_map()
	{
		using (Session s = Stage(1))
		{
			// "1/15" and, later, "2/15" mark the two rounds that the test name counts.
			s.Shows("\"1/15\"");
			Assert.Contains("V_Battle/ContentMc/V_FightCard#2/NameLabel \"Guan Yu\"", s.Screen);
			Assert.Contains("V_Battle/EnemyContentMc/V_FightCard/NameLabel \"Bandit\"", s.Screen);
			Assert.Contains("V_Battle/TopPower \"800\"", s.Screen);
			Assert.Contains("V_Battle/BottomPower \"1200\"", s.Screen);
			s.Player.Click("V_Battle/SpeedUpBt");
			Assert.Contains("V_Battle/SpeedUpPic sprite=speed_2", s.Screen);
			// The speed-up button sets Unity's global Time.timeScale to 2. The win screen is
			// expected to set it back to 1.
			Assert.Equal(2f, Time.timeScale);
			s.Shows("\"2/15\"");
			Assert.Contains("NameLabel \"Bandit Chief\"", s.Screen);
			s.Shows("V_FightWin/EnemyName \"Yellow Turban Camp\"");
			Assert.Contains("V_FightWin/GotSiviler \"150\"", s.Screen);
			Assert.Contains("V_FightWin/Level \"13\"", s.Screen);
			Assert.Equal(1f, Time.timeScale);
			s.Click("V_FightWin/ConfirmBtnClick");
			s.Shows("V_CopyPoint/CopyName");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Stage_fight_reaches_the_win_screen_where_decimals_are_written_with_a_comma()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// French formatting writes decimals with a comma. The test only has to reach the win
		// screen under that culture.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			using (Session s = Stage(1))
				s.Shows("V_FightWin/EnemyName \"Yellow Turban Camp\"");
		}
		finally
		{
			// CurrentCulture belongs to the thread, so it is restored in finally, even when the
			// fight fails, to keep later tests on the thread unaffected.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void Skipped_stage_loss_jumps_to_the_lose_screen_which_returns_to_the_map()
	{
		using (Session s = Stage(2))
		{
			// The skip button is pressed only after it shows as clickable.
			s.Shows("V_Battle/BackwardBt [click]");
			s.Player.Click("V_Battle/BackwardBt");
			s.Shows("V_FightLose/EnemyName \"Zhang Jiao\"");
			Assert.Contains("ContentMc/V_FightCard/NameLabel \"Liu Bei\"", s.Screen);
			s.Click("V_FightLose/ConfirmBtnClick");
			s.Shows("V_CopyPoint/CopyName");
		}
	}

	[Fact]
	public void New_role_plays_the_story_fight_with_dialogue_and_lands_on_the_main_screen()
	{
		using (Session s = new Session())
		{
			// Without LogIn the session starts on the server list, so a new role is created and
			// its opening fight is played.
			s.Shows("S2 Xuchang");
			s.Click("V_Login/Grid/AreaItem(Clone)#2/BgBtn");
			s.Click("V_Login/AreaListLastBtn[0]");
			s.Player.Type("V_CreatRole/NickName", "Zilong");
			s.Click("V_CreatRole/CreatBtn");
			s.Shows("V_Dialog/Content \"Yellow Turbans are raiding the village. To arms!\"");
			Assert.Contains("V_Battle/V_Dialog/LeftTxt \"Zilong\"", s.Screen);
			string[] lines = { "Hand over your grain!", "Bandits on the road. Stand firm!", "Hand over your silver!", "The village is safe. On to the capital!" };
			// Each click on the dialogue button shows the next line in this order. The extra click
			// after the loop closes the last line and lets the fight reach its win screen.
			foreach (string line in lines)
			{
				s.Click("V_Battle/V_Dialog/VButton");
				s.Shows("V_Dialog/Content \"" + line + "\"");
			}
			s.Click("V_Battle/V_Dialog/VButton");
			s.Shows("V_FightWin/EnemyName \"Zhuo Commandery\"");
			s.Click("V_FightWin/ConfirmBtnClick");
			// The return is checked by waiting for the main scene's model, not for a screen text.
			s.Until(() => s.Model<M_MainScene>("C_MainScene") != null, "the main screen");
			Assert.Contains("V_PeopleInfo/Level \"1\"", s.Screen);
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Mail_report_replays_its_fight_and_returns_to_the_mail()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/MailBtn");
			s.Shows("Lu Meng challenged you and lost.");
			s.Click("V_Mail/Grid/MailItem(Clone)#3/Btn2");
			s.Shows("EnemyContentMc/V_FightCard/NameLabel \"Lu Meng\"");
			s.Shows("V_CheckPvPWin/Comfirm [click]");
			s.Click("V_CheckPvPWin/Comfirm");
			s.Shows("V_Mail/Grid");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Arena_win_opens_a_reward_box_and_replays_the_fight_a_loss_shows_the_pvp_lose_screen()
	{
		using (Session s = new Session().LogIn())
		{
			// The two arena requests differ only in user_id and nickname. The first leads to the
			// win screen, the second to the lose screen.
			Fight(s, "{'code':'28-5','round':1,'user_id':20001,'nickname':'Lu Meng','isnpc':'0'}");
			s.Shows("V_PvpWin/EnemyName \"Lu Meng\"");
			Assert.Contains("V_PvpWin/GotSilver \"+300\"", s.Screen);
			Assert.Contains("V_PvpWin/EnemyFightPoint \"3200\"", s.Screen);
			s.Click("V_PvpWin/SelectOneRewards[1]");
			s.Shows("\"[00ff00]Stamina Potion\"");
			// Replaying hides the win screen while the fight runs again, and then shows it again.
			s.Player.Click("V_PvpWin/ReplayBtn");
			Assert.DoesNotContain("V_PvpWin", s.Screen);
			s.Shows("V_PvpWin/EnemyName");
			Fight(s, "{'code':'28-5','round':1,'user_id':20002,'nickname':'Lu Bu','isnpc':'0'}");
			s.Shows("V_PvpLose/EnemyName \"Lu Bu\"");
			Assert.Contains("V_PvpLose/EnemyFightPoint \"5200\"", s.Screen);
			Assert.Contains("V_PvpLose/GotSilver \"+100\"", s.Screen);
			s.Click("V_PvpLose/ConfirmBtn");
			s.Shows("V_Arena/Power \"3500\"");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Mine_rob_win_and_loss_show_their_screens()
	{
		using (Session s = new Session().LogIn())
		{
			// Only flying_id separates the two mine requests: 1 reaches the win screen, 2 the lost
			// screen.
			Fight(s, "{'code':'29-4','round':1,'flying_id':1,'location':1,'help_user_id':0,'send_user_id':20005}");
			s.Shows("V_GrabFightWin/Report [click]");
			s.Click("V_GrabFightWin/Report");
			s.Shows(s.Core.getLanguageByCode(10024));
			Fight(s, "{'code':'29-4','round':1,'flying_id':2,'location':1,'help_user_id':0,'send_user_id':20005}");
			s.Shows("V_GrabFightLost/Comfirm [click]");
			Assert.DoesNotContain("V_GrabFightWin", s.Screen);
			s.Click("V_GrabFightLost/Comfirm");
			s.Shows("V_Mineral");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Mine_occupy_win_replays_the_fight_and_a_loss_shows_its_screen()
	{
		using (Session s = new Session().LogIn())
		{
			Fight(s, "{'code':'29-2','round':1,'flying_id':1}");
			s.Shows("V_OccupyFightWin/Replay [click]");
			s.Player.Click("V_OccupyFightWin/Replay");
			Assert.DoesNotContain("V_OccupyFightWin", s.Screen);
			s.Shows("V_OccupyFightWin/Replay [click]");
			Fight(s, "{'code':'29-9','round':1,'flying_id':2,'location':1,'send_user_id':20005}");
			s.Shows("V_OccupyFightLost/FightReplay [click]");
			Assert.DoesNotContain("V_OccupyFightWin", s.Screen);
		}
	}

	[Fact]
	public void Pk_fight_result_marks_the_loser_of_a_fight_and_of_a_report()
	{
		using (Session s = new Session().LogIn())
		{
			Fight(s, "{'code':'34-2','round':1,'data':{'index':'1'}}");
			s.Shows("V_PkFightResult/RightName \"Sima Yi\"");
			Assert.Contains("V_PkFightResult/LeftName \"Kongming\"", s.Screen);
			Assert.Contains("V_PkFightResult/RightText sprite=lost", s.Screen);
			// Here the attacker is drawn on the left, and it is the left side that is marked lost.
			Fight(s, "{'code':'34-7','round':1,'winner':1,'attackerinfo':{'nickname':'Sima Yi'},'defenderinfo':{'nickname':'Zhou Yu'},"
				+ "'data':{'championship_id':'1','race':'final32','attacker_user_id':'20004','defender_user_id':'20006'}}");
			s.Shows("V_PkFightResult/LeftName \"Sima Yi\"");
			Assert.Contains("V_PkFightResult/LeftText sprite=lost", s.Screen);
			Assert.DoesNotContain("RightText sprite=lost", s.Screen);
		}
	}

	[Fact]
	public void World_boss_settlement_shows_damage_and_prestige_and_returns_to_the_boss()
	{
		using (Session s = new Session().LogIn())
		{
			Fight(s, "{'code':'35-2','round':1,'bossfight_id':'1'}");
			s.Shows("V_BossAccount/Damage \"5400\"");
			Assert.Contains("V_BossAccount/Prestige \"120\"", s.Screen);
			s.Click("V_BossAccount/Comfirm");
			s.Shows("V_BossFight");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Full_bag_or_an_error_answer_stops_the_fight_with_its_tip()
	{
		using (Session s = new Session())
		{
			// The user answer is read from the test output's data folder and edited as JSON.
			// Setting the props bag size to "0" makes the bag count as full.
			JSONNode user = JSON.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data/php/11-1.json")));
			user["userinfo"]["bagsize"]["props"] = "0";
			s.Server.Answers["php/11-1"] = user.ToString();
			s.Server.Answers["php/17-2"] = "{\"code\":10030,\"content\":{}}";
			s.LogIn();
			Fight(s, "{'code':'17-2','round':1,'copy_id':'1','point_id':'1002','difficulty':0}");
			// The first fight stops with tip 10020. After the live UserInfo gets 100 slots, the
			// second fight goes on to the 17-2 answer, whose code 10030 is shown as its own tip.
			s.Shows(s.Core.getLanguageByCode(10020));
			s.Core.UserInfo["bagsize"]["props"] = "100";
			Fight(s, "{'code':'17-2','round':1,'copy_id':'1','point_id':'1002','difficulty':0}");
			s.Shows(s.Core.getLanguageByCode(10030));
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Script_runs_cards_effects_money_tree_and_the_elite_revive_panel_to_its_end()
	{
		using (Session s = new Session().LogIn())
		{
			// A hand-written report with one soldier and a script of ';'-separated commands.
			// Commands are grouped and ordered, for example fx add before its settings and fx run.
			// The script ends by jumping to Home, so the test finishes on the main screen.
			s.Server.Answers["php/17-2"] = "{\"reporter\":{\"allsoldiers\":[{\"type\":\"attacker\",\"site\":0,\"hero_id\":\"2\",\"health\":-1}],\"script\":"
				+ "\"add;set type own;set location 0;set name 'Guan Yu';set blood 0.5;set power 5;set buff_add buff_fire;log start;camera animation shake;"
				+ "fx add bloodeffect;fx location_card own 0;fx blood '-120';fx run;money_tree add;money_tree hurt 3000;money_tree round 2;wait 1;"
				+ "sound add hit;sound delay 0.2;sound play;elite panel;money_tree delete_self;jumpto mvc Home;\"}}";
			Fight(s, "{'code':'17-2','round':1,'copy_id':'1','point_id':'1002','difficulty':0}");
			s.Shows("\"-120\"");
			Assert.Contains("V_FightCard/PowerNumLabel \"+ 5\"", s.Screen);
			Assert.Contains("V_FightYaoQianShu/Hurt \"3000\"", s.Screen);
			// The script's "money_tree round 2" shows up in PassRound as 3.
			Assert.Contains("V_FightYaoQianShu/PassRound \"3\"", s.Screen);
			s.Shows("V_FightElitePanel/RevivePreb(Clone)/ReviveBt [click]");
			s.Click("V_Battle/ContentMc/V_FightElitePanel/RevivePreb(Clone)/ReviveBt");
			s.Click("V_Battle/ContentMc/V_FightElitePanel/ConfirmPanelOkBt");
			// The revive is confirmed in a second panel, and the test waits until the revive
			// button is gone before starting the battle.
			s.Until(() => !s.Screen.Contains("ReviveBt"), "the revived card");
			s.Click("V_Battle/ContentMc/V_FightElitePanel/StartBattleBt");
			s.Until(() => s.Model<M_MainScene>("C_MainScene") != null, "the main screen");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}
}
