/*
 * Checks the daily reward screens, the daily tasks and the events hub, each reached from the main
 * screen after Home logs in and enters the game. Three list screens share Claim, which expects the
 * first row already claimed, claims the second and closes back to the main screen. Tests that need
 * other data read a stored answer, edit it and store it in Server.Answers before Home, so the
 * login requests see it. The hub tests walk the icons by position through Icon and compare the C_
 * models alive against the events array.
 */
using System.IO;
using SimpleJSON;
using Xunit;

// Jobs 120-126: daily sign-in, login days, level gift, level turntable, online reward, daily tasks, events hub.
public class EventsHubTests
{
	static Session Home(Session s = null)
	{
		s = (s ?? new Session()).LogIn();
		s.Click("V_Announce/EntergameBtn");
		return s;
	}

	static bool On(Session s, string path) { return s.Player.Find(path) != null; }

	static JSONNode Data(Session s, string code) { return JSON.Parse(File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json"))); }

	// Opens a reward list from the main screen, claims its second row and sees the reward window.
	static void Claim(Session s, string btn, string view, string row, string reward)
	{
		s.Click("V_MainScene/" + btn);
		s.Shows(view + "/Grid/item1/Name \"" + row + "\"");
		Assert.False(On(s, view + "/Grid/item0/ReceiveBtn"));
		s.Click(view + "/Grid/item1/ReceiveBtn");
		s.Shows(view + "/SignInRewardMC(Clone)/Grid/icon/Name \"" + reward + "\"");
		Assert.False(On(s, view + "/Grid/item1/ReceiveBtn"));
		s.Click(view + "/SignInRewardMC(Clone)/ConfirmBtn");
		s.Click(view + "/CloseBtn");
		s.Shows("V_MainScene/" + btn);
	}

	[Fact]
	public void Sign_in_lists_the_days_and_claims_today()
	{
		using (Session s = Home())
		{
			Claim(s, "SignInBtn", "V_SignIn", "Day 2 reward", "[ff00ff]Gold");
			Assert.Contains("V_PeopleInfo/Gold \"520\"", s.Screen);
		}
	}

	[Fact]
	public void Login_days_lists_the_days_and_claims_one()
	{
		using (Session s = Home())
		{
			Claim(s, "LoginDayBtn", "V_LoginDays", "Login day 2 reward", "[00ff00]Stamina Potion");
		}
	}

	[Fact]
	public void Level_gift_lists_the_levels_and_claims_one()
	{
		using (Session s = Home())
		{
			Claim(s, "LevelGiftBtn", "V_LevelGift", "Level 10 reward", "[ff00ff]Gold");
			Assert.Contains("V_PeopleInfo/Gold \"600\"", s.Screen);
		}
	}

	[Fact]
	public void Level_turntable_shows_its_rewards_and_spins()
	{
		using (Session s = Home())
		{
			// Opened directly through Player.Open by its model name, not through a main-screen
			// button.
			s.Player.Open("C_LevelTurntable");
			s.Shows("V_LevelTurntable/LeftCount \"Spins left: 1\"");
			Assert.Contains("V_LevelTurntable/ItemParents[5]/IconItem(Clone)/Nums \"2000\"", s.Screen);
			s.Click("V_LevelTurntable/RewardBtn");
			Assert.Contains("V_TurntablePreview/Grid/item1/Name \"Level 20 wheel rewards\"", s.Screen);
			s.Click("V_TurntablePreview/CloseBtn");
			s.Click("V_LevelTurntable/RunBtn");
			s.Shows("V_LevelTurntable/RewardMC(Clone)/Grid/icon/Name \"[00ff00]Stamina Potion\"");
			s.Click("V_LevelTurntable/RewardMC(Clone)/ConfirmBtn");
			Assert.Contains("V_LevelTurntable/LeftCount \"Spins left: 0\"", s.Screen);
			// After the spin, ItemParents[5] shows 5000 instead of 2000, and the spins left drop
			// from 1 to 0.
			Assert.Contains("V_LevelTurntable/ItemParents[5]/IconItem(Clone)/Nums \"5000\"", s.Screen);
		}
	}

	[Fact]
	public void Online_reward_is_claimed_when_its_time_is_up()
	{
		using (Session s = new Session())
		{
			JSONNode red = Data(s, "11-4");
			// A remainseconds of "0" on the first online gift makes it claimable at login. After
			// the claim, the next countdown is matched as the prefix "00:19:5" so a ticking second
			// does not break the check.
			red["onlinegiftlist"][0]["remainseconds"] = "0";
			s.Server.Answers["php/11-4"] = red.ToString();
			Home(s);
			s.Shows("V_PeopleInfo/LeftTime \"Claim now\"");
			s.Click("V_PeopleInfo/OnlineRewardBtn");
			s.Shows("V_OnlineReward/RemainTime \"00:00:00\"");
			Assert.Contains("V_OnlineReward/List/item0/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click("V_OnlineReward/BtnEnable/ReceieveReward");
			s.Shows("V_OnlineRewardPopup/Grid/item0/Nums \"2\"");
			s.Shows("V_PeopleInfo/LeftTime \"00:19:5");
			s.Click("V_OnlineRewardPopup/ConfirmBtn");
			Assert.False(On(s, "V_OnlineRewardPopup"));
			Assert.True(On(s, "V_MainScene"));
		}
	}

	[Fact]
	public void Online_reward_counts_down_before_it_can_be_claimed()
	{
		using (Session s = Home())
		{
			s.Click("V_PeopleInfo/OnlineRewardBtn");
			// With the stored data unchanged, the gift is still counting down, so "Claim now" must
			// not appear.
			s.Shows("V_OnlineReward/RemainTime \"00:0");
			Assert.DoesNotContain("Claim now", s.Screen);
			s.Click("V_OnlineReward/CloseBtn");
			Assert.False(On(s, "V_OnlineReward"));
		}
	}

	[Fact]
	public void Daily_tasks_list_the_tasks_and_claim_a_chest()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/TaskBtn");
			s.Shows("V_Task/ScrollView/TaskItem(Clone)#2/Progress \"Progress: 1/3\"");
			// A score of 65 meets box 1's 60 points, so its reward is given. The next test's box 2
			// needs 90, so it gives nothing.
			Assert.Contains("V_Task/CurScore \"65/\"", s.Screen);
			Assert.False(On(s, "V_Task/ScrollView/TaskItem(Clone)/goBtn"));
			s.Click("V_Task/BoxBtn[1]");
			Assert.Contains("V_Task/NeedIntegral \"Need 60 points\"", s.Screen);
			Assert.Contains("V_Task/parentItem/item(Clone)#2/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click("V_Task/RewardBtn");
			s.Shows("V_Task/ItemIcon/Item(Clone)/Nums \"20\"");
			Assert.Contains("V_PeopleInfo/Gold \"520\"", s.Screen);
			s.Click("V_Task/ExitBtn");
			Assert.False(On(s, "V_Task"));
		}
	}

	[Fact]
	public void Task_chest_not_reached_claims_nothing_and_a_locked_task_shows_its_level()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/TaskBtn");
			s.Shows("V_Task/ScrollView/TaskItem(Clone)#3/Rank \"Boss Hunter\"");
			s.Click("V_Task/BoxBtn[2]");
			Assert.Contains("V_Task/NeedIntegral \"Need 90 points\"", s.Screen);
			s.Click("V_Task/RewardBtn");
			s.Settle();
			Assert.False(On(s, "V_Task/ItemIcon/Item(Clone)"));
			// A locked task's go button names its unlock level instead of opening the boss.
			s.Click("V_Task/ScrollView/TaskItem(Clone)#3/goBtn");
			s.Shows("\"The world boss unlocks at level 22.\"");
		}
	}

	[Fact]
	public void Low_level_keeps_sign_in_and_tasks_locked()
	{
		using (Session s = new Session())
		{
			JSONNode user = Data(s, "11-1");
			// Level 3 is below both the sign-in level 4 and the tasks level 6 shown in the
			// refusals. opengift "false" is set in the same answer, and the login-days button then
			// gives the generic refusal.
			user["userinfo"]["level"] = "3";
			user["modules"]["opengift"] = "false";
			s.Server.Answers["php/11-1"] = user.ToString();
			Home(s);
			s.Click("V_MainScene/SignInBtn");
			s.Shows("\"Sign-in unlocks at level 4.\"");
			s.Click("V_MainScene/TaskBtn");
			s.Shows("\"Daily quests unlock at level 6.\"");
			s.Click("V_MainScene/LoginDayBtn");
			s.Shows("\"This feature is not open yet.\"");
			Assert.False(On(s, "V_SignIn") || On(s, "V_Task") || On(s, "V_LoginDays"));
		}
	}

	/// <summary>
	/// Model names in hub order: entry i belongs to icon Icon(i), 22 in all. RechargeActivity sits
	/// at 16 and 17 because two icons open that same model.
	/// </summary>
	static readonly string[] events = { "FirstRecharge", "GrowthProject", "AddPhysical", "WelfareActivity", "VIPWelfare", "MysticalShop",
		"MonthSign", "MysticalPeople", "SearchTreasure", "LimitHero", "RechargeGift", "TotalLoginReward", "LuckyTurn", "MonthGift",
		"LimitExchange", "WeekenShop", "RechargeActivity", "RechargeActivity", "ServiceListRank", "SingleRecharge", "LimitShop", "LimitWheel" };

	/// <summary>
	/// Clones after the first carry "#n" counting from 2, so Icon(0) is the bare name and Icon(21)
	/// ends in "#22".
	/// </summary>
	static string Icon(int i) { return "V_WonderfulActivity/ScrollView/Item(Clone)" + (i == 0 ? "" : "#" + (i + 1)); }

	[Fact]
	public void Events_hub_lists_the_events_and_opens_the_one_clicked()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/WonderfulActivityBtn");
			s.Shows(Icon(21) + "/Icon sprite=btn_a_005");
			Assert.Contains(Icon(15) + "/Icon sprite=btn_weekenshop", s.Screen);
			Assert.True(On(s, "V_FirstRecharge") && On(s, Icon(0) + "/SelectedState"));
			for (int i = 1; i < events.Length; i++)
			{
				s.Click(Icon(i) + "/IconBtn");
				Assert.NotNull(s.Model<ModelBase>("C_" + events[i]));
				// When two neighbouring icons share a model, the previous model is not expected to
				// be gone.
				if (events[i - 1] != events[i]) Assert.Null(s.Model<ModelBase>("C_" + events[i - 1]));
				Assert.True(On(s, Icon(i) + "/SelectedState") && !On(s, Icon(i - 1) + "/SelectedState"));
			}
		}
	}

	[Fact]
	public void Main_screen_growth_button_opens_the_hub_on_the_growth_fund()
	{
		using (Session s = Home())
		{
			// The growth button opens the hub with Icon(1) selected in place of the first-recharge
			// event.
			s.Click("V_MainScene/GrowthBtn");
			s.Shows("V_GrowthProject");
			Assert.True(On(s, Icon(1) + "/SelectedState") && !On(s, Icon(0) + "/SelectedState"));
			Assert.False(On(s, "V_FirstRecharge"));
		}
	}

	[Fact]
	public void Events_hub_hides_closed_events_and_locks_high_level_ones()
	{
		using (Session s = Home())
		{
			// The single quotes are swapped for double quotes to form JSON. Event 4 is closed, so
			// only two icons show, and event 23 needs level 15. Clicking event 23 is refused and
			// event 3 stays open as V_AddPhysical.
			s.Server.Answers["php/38-1"] = "[{'id':'3','status':'true','openlevel':'1'},{'id':'4','status':'false','openlevel':'1'},{'id':'23','status':'true','openlevel':'15'}]".Replace('\'', '"');
			s.Click("V_MainScene/WonderfulActivityBtn");
			s.Shows(Icon(1) + "/Icon sprite=btn__0001_kaifupaihang");
			Assert.False(On(s, Icon(2)));
			s.Click(Icon(1) + "/IconBtn");
			s.Shows("\"Opens at level 15.\"");
			Assert.True(On(s, "V_AddPhysical") && !On(s, "V_ServiceListRank"));
		}
	}
}
