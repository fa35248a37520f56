/*
 * Drives the game through a Session into the events reached from the events hub, plus the limited
 * lottery reached from the main screen, and checks the text dump in s.Screen. Home logs in and
 * enters the game. Event then replaces the hub's list answer with a single event, and the hub
 * opens that event by itself. Tests that alter data read a stored answer with Data, edit the
 * parsed JSON and store it in Server.Answers before the login or click that requests it. They then
 * pass the same session into Event, so the edited answer is already in place.
 */
using System.IO;
using SimpleJSON;
using Xunit;

// Jobs 138-148: mystical shop, recharge and spend rewards, recharge gift, search treasure, server ranking,
// single recharge, cumulative login, VIP welfare, weekend shop, welfare, limited lottery.
public class EventsBTests
{
	/// <summary>
	/// Works on a given session or a fresh one. Every test then clicks from V_MainScene, so the
	/// announcement's enter button must have been clicked first.
	/// </summary>
	static Session Home(Session s = null)
	{
		s = (s ?? new Session()).LogIn();
		s.Click("V_Announce/EntergameBtn");
		return s;
	}

	// The events hub with one event listed: it opens by itself.
	static Session Event(string id, Session s = null)
	{
		s = Home(s);
		// This override is stored after login and before the hub button is clicked, so only the
		// hub's request sees the one-item list. Status "true" and openlevel "1" keep the event
		// listed and unlocked; the hub tests in EventsHubTests show a closed event hidden and a
		// level-15 event refused.
		s.Server.Answers["php/38-1"] = "[{\"id\":\"" + id + "\",\"status\":\"true\",\"openlevel\":\"1\"}]";
		s.Click("V_MainScene/WonderfulActivityBtn");
		return s;
	}

	/// <summary>
	/// True when Player.Find resolves the path to a node. Negated, it checks that a window, row or
	/// view is gone.
	/// </summary>
	static bool On(Session s, string path) { return s.Player.Find(path) != null; }

	/// <summary>
	/// For example, code "38-4" reads php/38-4.json from the data directory. Only the string stored
	/// back in Server.Answers takes effect; the file is never written.
	/// </summary>
	static JSONNode Data(Session s, string code) { return JSON.Parse(File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json"))); }

	[Fact]
	public void Mystical_shop_exchanges_goods_and_refreshes_for_free()
	{
		using (Session s = Event("6"))
		{
			const string v = "V_MysticalShop/";
			s.Shows(v + "Grid/0/Name \"[00c8ff]Advance Stone\"");
			Assert.Contains(v + "Grid/1/text1 \"Sold out\"", s.Screen);
			// Matched only up to the count, because the label goes on after it, as the full paid
			// label in the next test shows.
			Assert.Contains(v + "refreshInfo \"Free refreshes:[00ff00] 2", s.Screen);
			s.Click(v + "Grid/0/ExchangeBtn");
			s.Shows(v + "RewardMC(Clone)/Grid/icon/Name \"[00c8ff]Advance Stone\"");
			Assert.Contains(v + "jadesoulCount \"70\"", s.Screen);
			Assert.Contains(v + "Grid/0/text1 \"Sold out\"", s.Screen);
			Assert.DoesNotContain(v + "Grid/0/ExchangeBtn [click]", s.Screen);
			s.Click(v + "RewardMC(Clone)/ConfirmBtn");
			// The refresh uses one of the 2 free refreshes, so the label drops to 1 and the new
			// stock has only a row 0.
			s.Click(v + "RefreshBtn");
			s.Shows(v + "Grid/0/Name \"[00ff00]Silver Key\"");
			Assert.Contains(v + "refreshInfo \"Free refreshes:[00ff00] 1", s.Screen);
			Assert.False(On(s, v + "Grid/1") || On(s, v + "RewardMC(Clone)"));
			s.Click(v + "RefineBtn");
			s.Shows("V_Refine");
		}
	}

	[Fact]
	public void Mystical_shop_asks_before_a_paid_refresh_and_renews_free_ones_after_the_cooldown()
	{
		using (Session s = new Session())
		{
			JSONNode shop = Data(s, "38-4");
			// Both fields are set on the first entry under "when" in the stored answer. With
			// remaintime at 2, the cooldown ends while the test runs, so the label is expected to
			// show 5 paid refreshes first and then 3 free ones.
			shop["when"][0]["answer"]["refrenshtype"] = "gold";
			shop["when"][0]["answer"]["remaintime"] = "2";
			s.Server.Answers["php/38-4"] = shop.ToString();
			Event("6", s);
			s.Shows("V_MysticalShop/refreshInfo \"Paid refreshes:[00ff00] 5 [ffffff] times\"");
			s.Shows("V_MysticalShop/refreshInfo \"Free refreshes:[00ff00] 3");
			// A paid refresh goes through the confirmation prompt. The new stock appears only
			// after confirming, and the prompt closes.
			s.Click("V_MysticalShop/RefreshBtn");
			s.Shows("TipPanel(Clone)/Content \"Refresh the shop?\"");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("V_MysticalShop/Grid/0/Name \"[00ff00]Silver Key\"");
			Assert.False(On(s, "TipPanel(Clone)"));
		}
	}

	[Fact]
	public void Recharge_rewards_claim_a_reached_tier_and_send_an_unreached_one_to_recharge()
	{
		using (Session s = Event("21"))
		{
			const string v = "V_RechargeActivity/";
			// With 300 gold recharged, the first tier reads "Claim" and the second reads "Go".
			s.Shows(v + "ParentMc/Item(Clone)/ButtonLabel \"Claim\"");
			Assert.Contains(v + "NowGold \"300\"", s.Screen);
			Assert.Contains(v + "ParentMc/Item(Clone)#2/ButtonLabel \"Go\"", s.Screen);
			s.Click(v + "ParentMc/Item(Clone)/ReceiveBtn");
			s.Shows(v + "RewardParent/RewardMC(Clone)/Grid/icon/Name \"[00ff00]Stamina Potion\"");
			Assert.Contains(v + "ParentMc/Item(Clone)/ButtonLabel \"Claimed\"", s.Screen);
			s.Click(v + "RewardParent/RewardMC(Clone)/ConfirmBtn");
			// An unreached tier's button opens the recharge screen instead of claiming.
			s.Click(v + "ParentMc/Item(Clone)#2/ReceiveBtn");
			s.Shows("V_Recharge");
		}
	}

	[Fact]
	public void Spend_rewards_show_their_own_title_and_an_unreached_tier_claims_nothing()
	{
		using (Session s = Event("22"))
		{
			const string v = "V_RechargeActivity/";
			s.Shows(v + "Title \"Spend Rewards\"");
			Assert.Contains(v + "Tips \"Rewards for spending gold during the event\"", s.Screen);
			Assert.Contains(v + "ParentMc/Item(Clone)#2/ButtonLabel \"Claim\"", s.Screen);
			// The row reads "Claim", yet its click must neither give a reward window nor open
			// V_Recharge. Settle comes before every check that nothing appeared, since such a
			// check would also pass before the click had any effect.
			s.Click(v + "ParentMc/Item(Clone)#2/ReceiveBtn");
			s.Settle();
			Assert.False(On(s, v + "RewardParent/RewardMC(Clone)") || On(s, "V_Recharge"));
		}
	}

	[Fact]
	public void Recharge_gift_previews_each_day_and_claims_today()
	{
		using (Session s = Event("12"))
		{
			const string v = "V_RechargeGift/";
			s.Shows(v + "Day \"Day 1\"");
			Assert.Contains(v + "Grid/WindowItem(Clone)/Name \"[00ff00]Stamina Potion\"", s.Screen);
			// The color tags split the value into 60 recharged against a goal of 50, so today's
			// gift can be claimed.
			Assert.Contains(v + "RechargeGold \"[ff0000]60[00ff00]/50\"", s.Screen);
			// Previewing day 2 fills WindowGrid with that day's items, and the close button must
			// empty it again.
			s.Click(v + "PreviewScrollview/PreviewItem(Clone)#2/Btn");
			Assert.Contains(v + "WindowGrid/WindowItem(Clone)/Nums \"3\"", s.Screen);
			s.Click(v + "WindowCloseBtn");
			Assert.False(On(s, v + "WindowGrid/WindowItem(Clone)"));
			s.Click(v + "GetBtn");
			s.Shows("RewardMC(Clone)/Grid/icon/Name \"[00ff00]Stamina Potion\"");
			Assert.Contains(v + "GetText \"Claimed\"", s.Screen);
			Assert.DoesNotContain(v + "GetBtn [click]", s.Screen);
		}
	}

	[Fact]
	public void Search_treasure_lists_the_tombs_by_stars_and_searches_once()
	{
		using (Session s = Event("9"))
		{
			const string v = "V_SearchTreasure/";
			s.Shows(v + "Table/Item(Clone)/ItemGrid/Item(Clone)/Name \"[ff00ff]Green Dragon Blade\"");
			Assert.Contains(v + "Table/Item(Clone)#2/ItemGrid/Item(Clone)#2/Name \"[00c8ff]Bronze Chest\"", s.Screen);
			// One free search is available. After GoldOneBtn uses it, 9 searches remain, the
			// RemainSearch node goes away and Gold20 is present.
			Assert.Contains(v + "FreeSearchText \"1\"", s.Screen);
			s.Click(v + "GoldOneBtn");
			s.Shows(v + "RewardMC(Clone)/Grid/icon/Name \"[00c8ff]Advance Stone\"");
			Assert.Contains(v + "RemainSearchTimes \"9\"", s.Screen);
			Assert.False(On(s, v + "RemainSearch"));
			Assert.True(On(s, v + "Gold20"));
		}
	}

	[Fact]
	public void Server_ranking_lists_the_ranks_and_opens_a_player_lineup()
	{
		using (Session s = Event("23"))
		{
			const string v = "V_ServiceListRank/Grid/serviceListRankItem(Clone)";
			// The third rank row's child item is checked here. Head buttons open the lineup of the
			// row's player, which the next test refuses for that same third row.
			s.Shows(v + "#3/Grid/serviceListRankChildItem(Clone)/Name \"[ff00ff]Mystery Player\"");
			Assert.Contains(v + "/nickName \"Zhongda\"", s.Screen);
			Assert.Contains("V_ServiceListRank/downInfoTip \"My rank: 2\"", s.Screen);
			s.Click(v + "/headBtn");
			s.Shows("V_ViewOtherSquad/HeroName \"[ff6400]Lord\"");
		}
	}

	[Fact]
	public void Server_ranking_tells_an_unranked_player_and_a_computer_rival_has_no_lineup()
	{
		using (Session s = new Session())
		{
			JSONNode rank = Data(s, "38-30");
			// A myranking of "0" is shown as "not ranked" instead of a number.
			rank["myranking"] = "0";
			s.Server.Answers["php/38-30"] = rank.ToString();
			Event("23", s);
			s.Shows("V_ServiceListRank/downInfoTip \"My rank: not ranked\"");
			s.Click("V_ServiceListRank/Grid/serviceListRankItem(Clone)#3/headBtn");
			s.Settle();
			Assert.False(On(s, "V_ViewOtherSquad"));
		}
	}

	[Fact]
	public void Single_recharge_claims_a_completed_recharge()
	{
		using (Session s = Event("24"))
		{
			const string v = "V_SingleRecharge/ItemScroll/RechargeItem(Clone)";
			// The first row is completed and the second is not reached. FinishTip must appear only
			// after the claim.
			s.Shows(v + "/RewardBtnTips \"Completed\"");
			Assert.Contains(v + "#2/RewardBtnTips \"Not reached\"", s.Screen);
			Assert.Contains(v + "/ActivityDes \"Recharge 60 gold(1/1)\"", s.Screen);
			Assert.False(On(s, v + "/FinishTip"));
			s.Click(v + "/RewardBtn");
			s.Shows("RewardWindow(Clone)/Grid/icon/Name \"[00ff00]Stamina Potion\"");
			Assert.Contains(v + "/RewardBtnTips \"Claimed\"", s.Screen);
			Assert.True(On(s, v + "/FinishTip"));
			// This check has no path prefix, so after the claim no RewardBtn anywhere on screen
			// may take a click.
			Assert.DoesNotContain("RewardBtn [click]", s.Screen);
		}
	}

	[Fact]
	public void Cumulative_login_claims_a_reached_day()
	{
		using (Session s = Event("13"))
		{
			const string v = "V_TotalLoginReward/";
			// LoginDays is 3. Row one is already claimed and row two can be claimed, while row
			// three needs 5 days, so its click must give no reward window.
			s.Shows(v + "ParentMc/Item(Clone)#2/ButtonLabel \"Claim\"");
			Assert.Contains(v + "LoginDays \"3\"", s.Screen);
			Assert.Contains(v + "ParentMc/Item(Clone)/ButtonLabel \"Claimed\"", s.Screen);
			Assert.Contains(v + "ParentMc/Item(Clone)#3/Days \"5\"", s.Screen);
			s.Click(v + "ParentMc/Item(Clone)#3/ReceiveBtn");
			s.Settle();
			Assert.False(On(s, v + "RewardParent/RewardMC(Clone)"));
			s.Click(v + "ParentMc/Item(Clone)#2/ReceiveBtn");
			s.Shows(v + "RewardParent/RewardMC(Clone)/Grid/icon#2/Name \"[00c8ff]Advance Stone\"");
			Assert.Contains(v + "ParentMc/Item(Clone)#2/ButtonLabel \"Claimed\"", s.Screen);
		}
	}

	[Fact]
	public void Vip_welfare_claims_the_vip_gift_and_opens_recharge_and_the_vip_list()
	{
		using (Session s = Event("5"))
		{
			const string v = "V_VIPWelfare/";
			s.Shows(v + "ScrollView/Item(Clone)/Name \"[00c8ff]Small VIP Pack\"");
			Assert.Contains(v + "RechargeTitle \"Recharge 200 more gold to reach VIP 2\"", s.Screen);
			Assert.Contains(v + "RechargeScrollView/Item(Clone)/Name \"[ff00ff]Large VIP Pack\"", s.Screen);
			s.Click(v + "GetRewardBtn");
			s.Shows(v + "text1 \"Claimed\"");
			Assert.DoesNotContain(v + "GetRewardBtn [click]", s.Screen);
			s.Click(v + "LookVIPBtn");
			s.Shows("V_VIP");
			// RechargeBtn is clicked after V_VIP has opened, and V_Recharge is still expected to
			// open.
			s.Click(v + "RechargeBtn");
			s.Shows("V_Recharge");
		}
	}

	[Fact]
	public void Vip_welfare_recharge_is_refused_while_recharging_is_closed()
	{
		using (Session s = new Session())
		{
			JSONNode user = Data(s, "11-1");
			// With the recharge module off in the login answer, the button gives the generic
			// refusal and no recharge screen.
			user["modules"]["recharge"] = "false";
			s.Server.Answers["php/11-1"] = user.ToString();
			Event("5", s);
			s.Click("V_VIPWelfare/RechargeBtn");
			s.Shows("\"This feature is not open yet.\"");
			Assert.False(On(s, "V_Recharge"));
		}
	}

	[Fact]
	public void Weekend_shop_buys_goods_and_refreshes()
	{
		using (Session s = Event("18"))
		{
			const string v = "V_WeekenShop/";
			s.Shows(v + "Grid2/Item2(Clone)#2/Name \"Liao Hua Soul\"");
			Assert.Contains(v + "Grid2/Item2(Clone)/NeedType \"Soul Jade：\"", s.Screen);
			Assert.Contains(v + "PreviewGrid/Item1(Clone)/Name \"Guan Yu Soul\"", s.Screen);
			// Buying the first good sets its limit to 0, leaves 90 soul jade and stops its button
			// taking clicks. The reward window must be confirmed before refreshing.
			s.Click(v + "Grid2/Item2(Clone)/ChangeBtn");
			s.Shows(v + "Grid2/Item2(Clone)/Max \"Limit: 0\"");
			Assert.Contains(v + "RewardName \"Guan Yu Soul\"", s.Screen);
			Assert.Contains(v + "JadesoulCount \"90\"", s.Screen);
			Assert.DoesNotContain(v + "Grid2/Item2(Clone)/ChangeBtn [click]", s.Screen);
			s.Click(v + "RewardConfirmBtn");
			s.Click(v + "RefreshBtn");
			s.Shows(v + "Grid2/Item2(Clone)/Name \"Silver Key\"");
			Assert.False(On(s, v + "Grid2/Item2(Clone)#2"));
			// The refreshed stock has a single row, and the refresh counter reads 1.
			Assert.Contains(v + "RefreshTimes \"1\"", s.Screen);
			s.Click(v + "PreviewGrid/Item1(Clone)/IconBtn");
			s.Shows("V_HeroInfo");
		}
	}

	[Fact]
	public void Weekend_shop_shows_its_goods_and_countdown_while_closed()
	{
		using (Session s = new Session())
		{
			JSONNode shop = Data(s, "38-8");
			// A status of "false" gives the closed layout: goods previewed in Grid1 with a
			// countdown, and neither Grid2 rows nor HasOpenPanel. The countdown is matched as a
			// prefix, so the last seconds digit can tick.
			shop["when"][0]["answer"]["status"] = "false";
			s.Server.Answers["php/38-8"] = shop.ToString();
			Event("18", s);
			s.Shows("V_WeekenShop/Grid1/Item1(Clone)#2/Name \"Liao Hua Soul\"");
			s.Shows("V_WeekenShop/CoolTime1 \"01:59:5");
			Assert.False(On(s, "V_WeekenShop/Grid2/Item2(Clone)") || On(s, "V_WeekenShop/HasOpenPanel"));
		}
	}

	[Fact]
	public void Welfare_shows_the_event()
	{
		using (Session s = Event("4"))
		{
			s.Shows("V_WelfareActivity/Title \"Double Drops Week\"");
			Assert.Contains("V_WelfareActivity/Reward \"Copy drops x2\"", s.Screen);
			Assert.Contains("V_WelfareActivity/ActivityTime \"From 2025-01-01 00:00:00 to 2025-01-08 00:00:00\"", s.Screen);
		}
	}

	[Fact]
	public void Limited_lottery_spins_for_free_and_cannot_be_left_while_spinning()
	{
		// The lottery is not a hub event; it has its own button on the main screen.
		using (Session s = Home())
		{
			const string v = "V_LimitLottery/";
			s.Click("V_MainScene/LimitLottery");
			s.Shows(v + "FreeTimes \"Free now\"");
			Assert.Contains(v + "CostGold \"20 gold\"", s.Screen);
			Assert.Contains(v + "6/Name \"[00c8ff]Bronze Chest\"", s.Screen);
			Assert.Contains(v + "RewardInfo \"Zhongda won [00c8ff]Advance Stone\"", s.Screen);
			// The doubled backslash matches a backslash followed by n in s.Screen, where one
			// ranking line ends and the next begins.
			Assert.Contains("\\n[0095FF]2 [-][ff00ff]Kongming scored [FFF40C]30", s.Screen);
			s.Click(v + "RunOneBtn");
			// Clicking close while the cards flip is refused with a message, and the spin still
			// finishes with a reward.
			s.Click(v + "CloseBtn");
			s.Shows("\"You cannot leave while cards are flipping.\"");
			s.Shows(v + "RewardMC(Clone)/Grid/icon/Name \"[ff00ff]Green Dragon Blade\"");
			Assert.Contains(v + "Scores \"My points: 40\"", s.Screen);
			// The free spin is used, so the label turns into a countdown under an hour, matched up
			// to the minutes.
			Assert.Contains(v + "FreeTimes \"Next free: 00:59:", s.Screen);
			Assert.Contains(v + "RewardInfo \"Kongming won [ff00ff]Green Dragon Blade\\n", s.Screen);
			s.Click(v + "RewardMC(Clone)/ConfirmBtn");
			s.Click(v + "CloseBtn");
			s.Shows("V_MainScene/LimitLottery");
			Assert.False(On(s, "V_LimitLottery"));
		}
	}

	[Fact]
	public void Limited_lottery_spins_for_free_again_when_its_countdown_ends_on_screen()
	{
		using (Session s = Home())
		{
			const string v = "V_LimitLottery/";
			JSONNode spins = Data(s, "38-20");
			// freeremaintime 2 under "else" makes the next free spin due within the test. The
			// added "when" entry changes the answer to requests whose data has type "3".
			spins["else"]["freeremaintime"] = "2";
			spins["when"].Add(JSON.Parse("{\"data\":{\"type\":\"3\"},\"answer\":{\"code\":1012,\"content\":{}}}"));
			s.Server.Answers["php/38-20"] = spins.ToString();
			s.Click("V_MainScene/LimitLottery");
			s.Shows(v + "FreeTimes \"Free now\"");
			s.Click(v + "RunOneBtn");
			s.Shows(v + "RewardMC(Clone)/ConfirmBtn");
			s.Click(v + "RewardMC(Clone)/ConfirmBtn");
			// The label must return to "Free now" once the short countdown ends, and the second
			// spin must succeed.
			s.Shows(v + "FreeTimes \"Free now\"");
			s.Click(v + "RunOneBtn");
			s.Shows(v + "RewardMC(Clone)/ConfirmBtn");
		}
	}

	[Fact]
	public void Limited_lottery_is_refused_while_closed_and_hidden_when_over()
	{
		using (Session s = Home())
		{
			// The first Push argument addresses the message. A module flag of false makes the
			// button refuse, and the later update of -1 hides the button. Until waits for that
			// with the given description.
			s.Server.Push("10001", "Socket_11_1", "{\"code\":0,\"content\":{\"modules\":{\"limitrotary\":false}}}");
			s.Settle();
			s.Click("V_MainScene/LimitLottery");
			s.Shows("\"This feature is not open yet.\"");
			s.Server.Push("10001", "Socket_11_4", "{\"code\":0,\"content\":{\"update\":{\"limitrotary\":-1}}}");
			s.Until(() => !On(s, "V_MainScene/LimitLottery"), "the lottery button hidden");
			Assert.False(On(s, "V_LimitLottery"));
		}
	}
}
