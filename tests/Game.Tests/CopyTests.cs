/*
 * Tests reach the activity hall through Hall, which rewrites the 11-1 login answer for level, VIP
 * and one closed module, after an optional set callback has changed other answers. Stage, Tower
 * and Boss build on Hall to open a stage map, the trial tower and the world boss. Paths go through
 * the Diff and Act prefixes, and tips through Tip. Answers that a later click will request are
 * replaced in Server.Answers before that click, and removing one brings back the file answer.
 */
using System.IO;
using Xunit;

// Jobs 113-119: the activity hall (113), copy chapters with normal, elite and activity lists (114), a chapter's stage map (115),
// elite stages (116), the money tree (117), the trial tower (118) and the world boss (119, ending on C_BossAccount).
public class CopyTests
{
	/// <summary>
	/// Reads the canned answer for a request code, so that a test can change it with Replace before
	/// storing it.
	/// </summary>
	static string Read(Session s, string code) { return File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json")); }

	// Logged in at this level and vip (answers changed by set), in the activity hall.
	static Session Hall(string level = "12", string vip = "1", string closed = "none", System.Action<Session> set = null)
	{
		Session s = new Session();
		// set runs before the 11-1 answer is written and before login, so every answer it stores
		// is in place for login and later requests. A 11-1 answer stored by set is overwritten by
		// the line below.
		if (set != null) set(s);
		// Each Replace needs the file's exact spacing. With the defaults, level "12" and vip "1"
		// replace themselves and the file's values are kept.
		s.Server.Answers["php/11-1"] = Read(s, "11-1").Replace("\"level\": \"12\"", "\"level\": \"" + level + "\"")
			.Replace("\"vip\": \"1\"", "\"vip\": \"" + vip + "\"").Replace("\"" + closed + "\": true", "\"" + closed + "\": false");
		s.LogIn();
		s.Click("V_GameMenu/ActivityBtn");
		return s;
	}

	// The stage map of chapter 1 and the difficulty panel of its second point.
	static Session Stage(string vip = "1", System.Action<Session> set = null)
	{
		// Only vip and set are passed on, so the stage map is always reached at level 12.
		Session s = Hall(vip: vip, set: set);
		s.Click("V_GameMenu/DuplicateBtn");
		s.Click("V_Duplicate/ScrollviewList/0/BgClick");
		s.Click("V_CopyPoint/PointParent/point1/IconBtn");
		return s;
	}

	/// <summary>
	/// Diff is the difficulty panel and Act the first activity-copy row. Tests append "#2" or "#3"
	/// to Act to reach the later rows.
	/// </summary>
	const string Diff = "V_CopyPoint/TipsPanel/PointDiffObj(Clone)/", Act = "V_DuplicateActivity/ScrollviewList/ActivitycopyObj(Clone)";

	/// <summary>
	/// This is a plain substring check, so any path ending in "Tips", such as EliteCopyTips, can
	/// also satisfy it.
	/// </summary>
	static void Tip(Session s, string text) { s.Shows("Tips \"" + text + "\""); }

	[Fact]
	public void Hall_shows_the_purse_and_locks_the_tower_and_boss_by_level_and_module()
	{
		using (Session s = Hall())
		{
			s.Shows("V_Activity/SilverValue \"20000\"");
			Assert.Contains("V_Activity/GoldValue \"500\"", s.Screen);
			s.Click("V_Activity/BloodyPalaceBtn");
			// At level 12 the tower (level 13) and the boss (level 22) both refuse to open. At
			// level 25 the closed "tower" module gives the not-open tip instead.
			Tip(s, "The trial tower unlocks at level 13.");
			s.Click("V_Activity/AttackOnMonsterBtn");
			Tip(s, "The world boss unlocks at level 22.");
			Assert.DoesNotContain("V_TrialTower", s.Screen);
		}
		using (Session s = Hall("25", closed: "tower"))
		{
			s.Click("V_Activity/BloodyPalaceBtn");
			Tip(s, "This feature is not open yet.");
		}
	}

	[Fact]
	public void Chapters_list_the_normal_elite_and_activity_copies()
	{
		using (Session s = Hall())
		{
			s.Click("V_GameMenu/DuplicateBtn");
			s.Shows("V_Duplicate/ScrollviewList/0/Name \"Yellow Turban Rising\"");
			Assert.Contains("ScrollviewList/0/MaxStars \"/9\"", s.Screen);
			s.Click("V_GameMenu/ActivityBtn");
			s.Click("V_Activity/EliteCopyBtn");
			s.Shows("V_DuplicateElite/ScrollviewList/1/Name \"Tiger Trap Pass\"");
			Assert.Contains("V_DuplicateElite/EliteCopyTips \"Tries left: 3\"", s.Screen);
			s.Click("V_DuplicateElite/ScrollviewList/0/BgBtn");
			Tip(s, "Clear first: Yellow Turban Rising");
			s.Click("V_DuplicateElite/BackBtn");
			s.Click("V_Activity/ActivityCopyBtn");
			s.Shows(Act + "/RemainNums \"Tries left: 2\"");
			Assert.Contains(Act + "#3/OpenCondition \"Opens on weekends\"", s.Screen);
			// The weekend copy has no BgClick element, so it cannot be entered.
			Assert.DoesNotContain(Act + "#3/BgClick", s.Screen);
			s.Click(Act + "/AddBtn");
			// Buying tries is refused while tries remain.
			Tip(s, "You still have tries left.");
		}
	}

	[Fact]
	public void Stage_map_shows_points_and_opens_a_star_box_a_sweep_needs_vip_2()
	{
		using (Session s = Stage())
		{
			Assert.Contains("V_CopyPoint/PointParent/point2/Name \"Zhang Jiao\"", s.Screen);
			Assert.Contains("V_CopyPoint/Exp \"150/2990\"", s.Screen);
			// The shown value is 20 minus the answer's todaynums: the file's 1 gives 19/20, and
			// the reset test's 20 gives 0/20.
			Assert.Contains(Diff + "TodayNums \"19/20\"", s.Screen);
			Assert.Contains(Diff + "Maxfights[0] \"Sweep x10\"", s.Screen);
			s.Click(Diff + "MupFight[0]");
			// At level 12 and VIP 1 the sweep is refused. The sweep test uses VIP 2.
			Tip(s, "Sweep needs level 30 or VIP 2.");
			s.Click(Diff + "CloseBtn");
			s.Click("V_CopyPoint/BoxBtns[0]");
			Assert.Contains("V_CopyPoint/RewardGrid/RewardItem(Clone)/Nums \"500\"", s.Screen);
			s.Click("V_CopyPoint/BoxRewardBtn");
			s.Shows("V_CopyPoint/RewardMC(Clone)/Grid/icon/Nums \"500\"");
			s.Click("V_CopyPoint/RewardMC(Clone)/ConfirmBtn");
			s.Click("V_CopyPoint/BoxBtns[0]");
			// A star box can be claimed once: when it is opened again there is no claim button.
			Assert.DoesNotContain("BoxRewardBtn", s.Screen);
			s.Click("V_CopyPoint/BackBtn");
			s.Shows("V_Duplicate/ScrollviewList/0/Name");
			Assert.DoesNotContain("V_CopyPoint", s.Screen);
		}
	}

	[Fact]
	public void Sweep_settles_ten_fights_without_a_battle_and_starts_its_cooldown()
	{
		using (Session s = Stage("2"))
		{
			s.Click(Diff + "MupFight[0]");
			s.Shows("V_FightSettlement/Table/FightSettlementItem(Clone)#10/Grid/RewardMC(Clone)/Name \"[00ff00]Stamina Potion\"");
			Assert.Contains("FightSettlementItem(Clone)/Coin \"150\"", s.Screen);
			// Ten sweeps use ten tries (19 becomes 9) without opening the battle scene. The
			// cooldown is checked only up to the minutes.
			Assert.Contains(Diff + "TodayNums \"9/20\"", s.Screen);
			Assert.Contains(Diff + "MulpTimes[0] \"00:09:", s.Screen);
			Assert.DoesNotContain("V_Battle", s.Screen);
			s.Click("V_FightSettlement/ConfirmBtn");
			Assert.DoesNotContain("V_FightSettlement", s.Screen);
		}
	}

	[Fact]
	public void Used_up_point_offers_a_reset_that_restores_its_tries()
	{
		using (Session s = Stage(set: t => t.Server.Answers["php/17-11"] = Read(t, "17-11").Replace("\"todaynums\": \"1\"", "\"todaynums\": \"20\"")))
		{
			Assert.Contains(Diff + "TodayNums \"0/20\"", s.Screen);
			s.Click(Diff + "Fight[0]");
			// With no tries left, the fight button asks to reset instead of fighting. Confirming
			// restores 20/20.
			Assert.Contains(Diff + "Tips \"Reset today's tries for 10 gold?\"", s.Screen);
			s.Click(Diff + "ConfirmResetBtn");
			s.Shows(Diff + "TodayNums \"20/20\"");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Entering_a_chapter_plays_its_story_once_and_returns_to_the_map()
	{
		// Copy 3 has passtime 0 and copy 2 has passtime 1, in list row 1. The loop enters that row
		// twice: only the first entry plays the two dialogue lines, and the second goes straight
		// to the map.
		using (Session s = Hall(set: t => t.Server.Answers["php/17-1"] = "{\"copylist\":[{\"copy_id\":\"3\",\"passtime\":\"0\"},{\"copy_id\":\"2\",\"passtime\":\"1\"}],"
			+ "\"elitecopylist\":[],\"activitycopylist\":[],\"elitecopy\":{}}"))
		{
			for (int i = 0; i < 2; i++)
			{
				s.Click("V_GameMenu/DuplicateBtn");
				s.Click("V_Duplicate/ScrollviewList/1/BgClick");
				if (i == 0)
				{
					s.Shows("V_Dialog/Content \"Hulao Pass at last. Lu Bu guards the gate.\"");
					s.Click("V_Battle/V_Dialog/VButton");
					s.Shows("V_Dialog/Content \"None shall pass!\"");
					s.Click("V_Battle/V_Dialog/VButton");
				}
				s.Shows("V_CopyPoint/CopyName \"Hulao Pass\"");
				s.Settle(1);
				Assert.DoesNotContain("V_Battle", s.Screen);
			}
		}
	}

	[Fact]
	public void Elite_win_uses_a_try_and_opens_the_next_elite_copy_whose_loss_returns_to_the_list()
	{
		using (Session s = Hall())
		{
			s.Click("V_Activity/EliteCopyBtn");
			s.Click("V_DuplicateElite/ScrollviewList/1/BgBtn");
			Assert.Contains("V_ElitePoint/Coin \"300\"", s.Screen);
			Assert.Contains("V_ElitePoint/Grid/icon/Name \"[00c8ff]Tiger Helm Fragment\"", s.Screen);
			s.Click("V_ElitePoint/FightBtn");
			s.Shows("V_FightWin/EnemyName \"Tiger Trap Pass\"");
			Assert.Contains("V_FightWin/GotSiviler \"300\"", s.Screen);
			s.Click("V_FightWin/ConfirmBtnClick");
			// The win uses one of the three elite tries. The copy that was locked loses its
			// OpenCondition, and a loss in it uses one more try (down to 1).
			s.Shows("V_DuplicateElite/EliteCopyTips \"Tries left: 2\"");
			Assert.DoesNotContain("OpenCondition", s.Screen);
			s.Click("V_DuplicateElite/ScrollviewList/0/BgBtn");
			s.Click("V_ElitePoint/FightBtn");
			s.Shows("V_FightLose/ConfirmBtnClick [click]");
			s.Click("V_FightLose/ConfirmBtnClick");
			s.Shows("V_DuplicateElite/EliteCopyTips \"Tries left: 1\"");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Money_tree_fight_shows_its_damage_and_copper_and_returns_to_the_activity_copies()
	{
		using (Session s = Hall())
		{
			s.Click("V_Activity/ActivityCopyBtn");
			s.Click(Act + "/BgClick");
			s.Click("V_MoneyTree/StartBtn");
			s.Shows("V_MoneyTreeRewards/Damage \"4200\"");
			Assert.Contains("V_FightYaoQianShu/Hurt \"4200\"", s.Screen);
			// Silver is half the 4200 damage, 2100. 22100 is the hall's 20000 plus that 2100.
			Assert.Contains("V_MoneyTreeRewards/Silver \"2100\"", s.Screen);
			s.Click("V_MoneyTreeRewards/ConfirmBtn");
			s.Shows(Act + "/RemainNums \"Tries left: 1\"");
			Assert.Contains("V_DuplicateActivity/Copper \"22100\"", s.Screen);
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Activity_copy_fight_uses_its_last_try_and_more_tries_can_be_bought()
	{
		using (Session s = Hall())
		{
			s.Click("V_Activity/ActivityCopyBtn");
			s.Click(Act + "#2/BgClick");
			s.Shows("V_FightWin/EnemyName \"EXP Trial\"");
			s.Click("V_FightWin/ConfirmBtnClick");
			// The win uses the last try. Buying costs 20 gold (500 becomes 480) and sets the tries
			// to 5.
			s.Shows(Act + "#2/RemainNums \"Tries left: 0\"");
			s.Click(Act + "#2/AddBtn");
			Assert.Contains("V_BuyCountTips/Title \"Buy more EXP Trial tries for 20 gold?\"", s.Screen);
			Assert.Contains("V_BuyCountTips/BuyNums \"Bought today: 0\"", s.Screen);
			Assert.Contains("Buys a day at your VIP level: 2\"", s.Screen);
			s.Click("V_BuyCountTips/ConfirmBtn");
			s.Shows(Act + "#2/RemainNums \"Tries left: 5\"");
			Assert.Contains("V_DuplicateActivity/Gold \"480\"", s.Screen);
		}
	}

	// The trial tower at level 25.
	static Session Tower(System.Action<Session> set = null)
	{
		Session s = Hall("25", set: set);
		s.Click("V_Activity/BloodyPalaceBtn");
		// The file's 33-1 answer has tower_id 3, which the tower shows as Floor 3F.
		s.Shows("V_TrialTower/CurrentLayer \"Floor 3F\"");
		return s;
	}

	[Fact]
	public void Tower_shows_its_floor_and_a_won_challenge_climbs_to_the_next()
	{
		using (Session s = Tower())
		{
			Assert.Contains("V_TrialTower/Condition \"[00ff00]Keep HP above 50%\"", s.Screen);
			Assert.Contains("V_TrialTower/FreeReset \"Free resets: 1\"", s.Screen);
			Assert.Contains("ScrollBg/PointPrefab(Clone)#3/Name \"Dragon Throne\"", s.Screen);
			s.Click("V_TrialTower/ChallengeBtn");
			s.Shows("V_FightWin/EnemyName \"Iron Hall\"");
			// The new 33-1 answer must be in place before confirming, because returning to the
			// tower requests it again. tower_id 4 shows as Floor 4F.
			s.Server.Answers["php/33-1"] = Read(s, "33-1").Replace("\"tower_id\": \"3\"", "\"tower_id\": \"4\"");
			s.Click("V_FightWin/ConfirmBtnClick");
			s.Shows("V_TrialTower/CurrentLayer \"Floor 4F\"");
			s.Shows("Name \"Cloud Stair\"");
			Assert.DoesNotContain("Iron Hall", s.Screen);
		}
	}

	[Fact]
	public void Tower_resets_finishes_sweeps_and_lists_its_rewards()
	{
		using (Session s = Tower())
		{
			s.Click("V_TrialTower/ResetBtn");
			Assert.Contains("TipPanel(Clone)/Content \"Reset the tower to floor 1?\"", s.Screen);
			s.Click("TipPanel(Clone)/ConfirmBtn");
			Tip(s, "Tower reset.");
			s.Shows("V_TrialTower/CurrentLayer \"Floor 1F\"");
			s.Click("V_TrialTower/FinishBtn");
			// From floor 1, finishing the five floors to the top lands on 6F.
			Assert.Contains("TipPanel(Clone)/Content \"5 floors to the top\"", s.Screen);
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("V_TrialTower/CurrentLayer \"Floor 6F\"");
			s.Click("V_TrialTower/SweepBtn");
			Assert.Contains("V_TrialTower/SweepMaxLayer \"6\"", s.Screen);
			s.Click("V_TrialTower/SweepConfirmBtn");
			s.Shows("V_TrialTower/CancelSweepBtn [click]");
			Assert.Contains("V_TrialTower/SweepCoolTime \"00:0", s.Screen);
			s.Click("V_TrialTower/CancelSweepBtn");
			Tip(s, "Sweep stopped.");
			// Stopping the sweep leaves the tower at Floor 5F.
			s.Shows("V_TrialTower/CurrentLayer \"Floor 5F\"");
			s.Click("V_TrialTower/TowerRewardBtn");
			s.Shows("TowerRewardItem(Clone)#2/Layer \"Floor 10 reward\"");
		}
	}

	[Fact]
	public void Tower_without_challenges_buys_one_and_mystery_tries_are_bought_and_fought()
	{
		// Setting stars from "2" to "0" in the 33-1 answer makes the challenge button offer to buy
		// a challenge before the fight.
		using (Session s = Tower(t => t.Server.Answers["php/33-1"] = Read(t, "33-1").Replace("\"stars\": \"2\"", "\"stars\": \"0\"")))
		{
			s.Click("V_TrialTower/ChallengeBtn");
			s.Shows("TipPanel(Clone)/Content \"Buy a challenge for 10 gold?\"");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Click("V_TrialTower/ChallengeBtn");
			s.Shows("V_FightWin/EnemyName \"Iron Hall\"");
			s.Click("V_FightWin/ConfirmBtnClick");
			s.Click("V_TrialTower/BuyMysteryBtn");
			// The doubled backslash matches a literal backslash-n in the dumped text.
			Assert.Contains("TipPanel(Clone)/Content \"Buy a mystery try?\\nVIP 1 can buy 1%\"", s.Screen);
			s.Click("TipPanel(Clone)/ConfirmBtn");
			Tip(s, "Mystery try bought.");
			s.Shows("V_TrialTower/MysteryLayerCount \"2\"");
			s.Click("V_TrialTower/MysteryLayerBtn");
			Assert.Contains("MysteryLayerItem(Clone)#2/Layer \"Tower Phantom\"", s.Screen);
			s.Click("V_TrialTower/MysteryLayerGrid/MysteryLayerItem(Clone)/challengeBtn");
			s.Shows("V_FightWin/EnemyName \"Tower Phantom\"");
			s.Click("V_FightWin/ConfirmBtnClick");
			s.Shows("V_TrialTower/CurrentLayer");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	// The world boss at level 25, with the 35-1 answer changed by boss.
	static Session Boss(System.Func<string, string> boss = null)
	{
		// The 35-1 answer is replaced only when boss is given. Without it, the file answer is
		// used.
		Session s = Hall("25", set: t => { if (boss != null) t.Server.Answers["php/35-1"] = boss(Read(t, "35-1")); });
		s.Click("V_Activity/AttackOnMonsterBtn");
		return s;
	}

	[Fact]
	public void Boss_fight_shows_the_boss_and_own_record_and_its_attack_ends_on_the_settlement()
	{
		using (Session s = Boss())
		{
			// 12000 of the boss's 100000 HP is shown as 12.00%.
			s.Shows("V_BossFight/FightScore \"12000(12.00%)\"");
			Assert.Contains("V_BossFight/BossHp \"64000/100000\"", s.Screen);
			Assert.Contains("V_BossFight/NowRank \"4\"", s.Screen);
			s.Click("V_BossFight/FightBtn");
			s.Shows("V_BossAccount/Damage \"5400\"");
			Assert.Contains("EnemyContentMc/V_FightCard/NameLabel \"Dong Zhuo\"", s.Screen);
			s.Click("V_BossAccount/Comfirm");
			s.Shows("V_BossFight/CampName \"Dong Zhuo\"");
			Assert.DoesNotContain("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Boss_inspires_revives_ranks_and_shows_other_attacks()
	{
		using (Session s = Boss())
		{
			s.Shows("V_BossFight/FightAddition \"0%\"");
			s.Click("V_BossFight/CoinBtn");
			Tip(s, "Copper inspire succeeded.");
			Assert.Contains("V_BossFight/FightAddition \"10%\"", s.Screen);
			// The copper inspire adds 10% and costs 1000, leaving 19000 of the 20000.
			Assert.Contains("V_BossFight/PlayerCoins \"19000\"", s.Screen);
			s.Click("V_BossFight/GoldBtn");
			Tip(s, "Inspire failed.");
			s.Click("V_BossFight/ReliveBtn");
			Tip(s, "Revived.");
			Assert.Contains("V_BossFight/ReliveCost \"20\"", s.Screen);
			s.Click("V_BossFight/FightAutoBtn");
			Tip(s, "Auto battle unlocks at VIP 5.");
			// The pushed socket message reports another player's 2500 damage. Its currenthp of
			// 61500 (64000 minus 2500) replaces the HP shown.
			s.Server.Push("10001", "Socket_35_2", "{\"code\":0,\"content\":{\"damage\":\"2500\",\"nickname\":\"Zhou Yu\",\"currenthp\":\"61500\"}}");
			s.Shows("BossDropParent/BossDrop(Clone)/PlayerName \"Zhou Yu\"");
			Assert.Contains("V_BossFight/BossHp \"61500/100000\"", s.Screen);
			s.Click("V_BossFight/LatestRang");
			s.Shows("BossFightRank(Clone)#2/PlayerName \"Zhou Yu\"");
			s.Click("V_BossFight/FightRankScroll/BossFightRank(Clone)/CheckInfo");
			s.Shows("V_ViewOtherSquad/OtherUserName \"[ffff00][ffffff]Sima Yi\"");
		}
	}

	[Fact]
	public void Boss_before_its_start_counts_down_and_after_its_end_shows_the_result()
	{
		// Replacing "inprogress" with "prepare" makes the boss count down to its start instead of
		// being fightable.
		using (Session s = Boss(t => t.Replace("inprogress", "prepare")))
		{
			s.Shows("V_BossFight/BeforTime \"00:29:");
			Assert.Contains("V_BossFight/LatestBlood \"Last hit: Sima Yi\"", s.Screen);
			Assert.Contains("V_BossFight/LatestWinner \"Top three: Sima Yi、Zhou Yu、Cao Cao\"", s.Screen);
			Assert.Contains("V_BossFight/StartTime \"20:00\"", s.Screen);
			// Removing the override lets StartFight get the file's in-progress answer.
			s.Server.Answers.Remove("php/35-1");
			s.Click("V_BossFight/StartFight");
			s.Shows("V_BossFight/CampName \"Dong Zhuo\"");
			s.Server.Answers["php/35-6"] = Read(s, "35-6").Replace("inprogress", "finished");
			// The finished state needs both the 35-6 answer it leads to and the pushed status
			// message, in this order.
			s.Server.Push("10001", "Socket_35_1", "{\"code\":0,\"content\":{\"bossinfo\":{\"status\":\"finished\",\"lastfight\":[\"20005\",\"Zhou Yu\"]}}}");
			s.Shows("V_BossFight/FinishName \"Last hit: Zhou Yu\"");
			s.Shows("V_BossFight/FinishPrestige \"300\"");
			Assert.Contains("V_BossFight/FinishRank \"Rank 4\"", s.Screen);
			s.Click("V_BossFight/FinishComfirm");
			s.Shows("V_Activity/AttackOnMonsterBtn");
		}
		// With bossinfo null, the boss does not open: the tip shows and the hall stays.
		using (Session s = Boss(t => "{\"bossinfo\":null}"))
		{
			Tip(s, "This feature is not open yet.");
			s.Shows("V_Activity/AttackOnMonsterBtn");
			Assert.DoesNotContain("V_BossFight", s.Screen);
		}
	}
}
