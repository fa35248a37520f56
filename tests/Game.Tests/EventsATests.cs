/*
 * Checks the events hub and the event screens it opens. Home logs in and enters the game from the
 * announcement, and Open then narrows the hub list to one event and clicks the hub button. With
 * builds a fresh session whose answer to one request is its data file after a JSON edit; callers
 * pass that session to Home or Open so the edit is in place at login. Tests click through each
 * screen and check texts, which buttons carry [click], follow-up requests and server refusals.
 */
using System.IO;
using SimpleJSON;
using Xunit;

// Jobs 127-137, events of the hub: stamina feast, first recharge, growth fund, limited exchange, limited hero,
// limited shop, lucky wheel, lucky turn, month card, monthly sign-in, mystical hero.
public class EventsATests
{
	static Session Home(Session s = null)
	{
		// Callers may pass a session made by With; otherwise a new one is created.
		s = (s ?? new Session()).LogIn();
		s.Click("V_Announce/EntergameBtn");
		return s;
	}

	// Opens the events hub with only event `id` listed (it opens at once).
	static Session Open(string id, Session s = null)
	{
		s = Home(s);
		// Set before the hub button is clicked, so the hub lists only this event, with status
		// "true" and openlevel "1".
		s.Server.Answers["php/38-1"] = "[{\"id\":\"" + id + "\",\"status\":\"true\",\"openlevel\":\"1\"}]";
		s.Click("V_MainScene/WonderfulActivityBtn");
		return s;
	}

	// A session whose server answers `code` from its data file changed by `edit`.
	static Session With(string code, System.Action<JSONNode> edit)
	{
		Session s = new Session();
		// The file under DataDir is parsed, changed in place by edit and written back with
		// ToString, so only the fields the test names differ from the data.
		JSONNode d = JSON.Parse(File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json")));
		edit(d);
		s.Server.Answers["php/" + code] = d.ToString();
		return s;
	}

	static bool On(Session s, string path) { return s.Player.Find(path) != null; }

	[Fact]
	public void Stamina_feast_eats_once_and_refills_stamina()
	{
		using (Session s = Open("3"))
		{
			s.Click("V_AddPhysical/EatingBtn");
			s.Shows("\"Stamina restored.\"");
			// After eating, both the button and the chicken are gone, and the home screen then
			// shows 140/100, above the shown maximum.
			Assert.False(On(s, "V_AddPhysical/EatingBtn") || On(s, "V_AddPhysical/Chicken"));
			s.Click("V_GameMenu/HomeBtn");
			s.Shows("V_PeopleInfo/Physical \"140/100\"");
		}
	}

	[Fact]
	public void First_recharge_lists_its_rewards_and_leads_to_recharge()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/FirstRechargeBtn");
			s.Shows("V_FirstRecharge/Grid/Item(Clone)#3/Name \"[ff00ff]Green Dragon Blade\"");
			Assert.Contains("V_FirstRecharge/Grid/Item(Clone)/Name \"[ff00ff]Recharge to get 2x gold\"", s.Screen);
			Assert.Contains("V_FirstRecharge/MaxLimit \"(Max 3000 Gold)\"", s.Screen);
			// With no recharge made yet, the rewards are listed and the recharge button leads on,
			// but no receive button exists.
			Assert.False(On(s, "V_FirstRecharge/RecieveBtn"));
			s.Click("V_FirstRecharge/RechargerBtn");
			s.Shows("V_Recharge");
		}
	}

	[Fact]
	public void First_recharge_made_claims_its_rewards_once()
	{
		// status false and candraw true in the else block make the rewards claimable. After
		// claiming, the label reads "Claimed" and the button is no longer clickable.
		using (Session s = With("38-18", d => { d["else"]["status"] = "false"; d["else"]["candraw"] = "true"; }))
		{
			Home(s).Click("V_MainScene/FirstRechargeBtn");
			s.Click("V_FirstRecharge/RecieveBtn");
			s.Shows("V_FirstRecharge/RewardWindow(Clone)/Grid/icon#2/Name \"[00ff00]Stamina Potion\"");
			Assert.Contains("V_FirstRecharge/RecieveLabel \"Claimed\"", s.Screen);
			Assert.DoesNotContain("RecieveBtn [click]", s.Screen);
		}
	}

	[Fact]
	public void Growth_fund_is_bought_with_gold_then_pays_by_level()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/GrowthBtn");
			s.Shows("V_GrowthProject/Grid/2/LevelText2 \"Reach level 30 to get 1000 gold\"");
			Assert.Contains("V_GrowthProject/money \"300\"", s.Screen);
			// Before buying, no level reward is clickable. Buying asks for 300 gold in a tip;
			// after it, level 0 can be claimed for 500 and level 1 stays locked.
			Assert.DoesNotContain("V_GrowthProject/Grid/0/Button [click]", s.Screen);
			s.Click("V_GrowthProject/RechargeBtn");
			Assert.Contains("TipPanel(Clone)/Content \"Buy the growth plan for 300 gold?\"", s.Screen);
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("V_GrowthProject/txt_buyBtn \"Bought\"");
			Assert.DoesNotContain("V_GrowthProject/Grid/1/Button [click]", s.Screen);
			s.Click("V_GrowthProject/Grid/0/Button");
			s.Shows("V_GrowthProject/RewardMC(Clone)/Grid/icon/Nums \"500\"");
			Assert.Contains("V_GrowthProject/Grid/0/ButtonText \"Claimed\"", s.Screen);
			Assert.DoesNotContain("V_GrowthProject/Grid/0/Button [click]", s.Screen);
		}
	}

	[Fact]
	public void Growth_fund_needs_the_vip_level_and_the_gold()
	{
		using (Session s = With("38-17", d => d["else"]["viplimit"] = "2"))
		{
			Home(s).Click("V_MainScene/GrowthBtn");
			s.Click("V_GrowthProject/RechargeBtn");
			s.Shows("\"Your VIP level is too low.\"");
			// The answer is rewritten with viplimit 1 and buycost 800. Switching from Item(Clone)
			// to Item(Clone)#2 in the hub reloads the growth screen, which then shows 800 and
			// refuses for lack of gold without a confirm tip.
			JSONNode d = JSON.Parse(s.Server.Answers["php/38-17"]);
			d["else"]["viplimit"] = "1";
			d["else"]["buycost"] = "800";
			s.Server.Answers["php/38-17"] = d.ToString();
			s.Click("V_WonderfulActivity/ScrollView/Item(Clone)/IconBtn");
			s.Click("V_WonderfulActivity/ScrollView/Item(Clone)#2/IconBtn");
			s.Shows("V_GrowthProject/money \"800\"");
			s.Click("V_GrowthProject/RechargeBtn");
			s.Shows("\"Not enough gold.\"");
			Assert.False(On(s, "TipPanel(Clone)"));
		}
	}

	[Fact]
	public void Limited_exchange_refreshes_an_offer_and_exchanges_it()
	{
		using (Session s = Open("17"))
		{
			string p = "V_LimitExchange/ItemGrid/item0/ItemParent/";
			// Exchanging item0 after the refresh grants Guan Yu and takes its count from "12/10"
			// to "2/10", with TotalTimes 4 and item1 at "0/3".
			s.Shows(p + "item0/Nums \"12/10\"");
			Assert.Contains(p + "item5/Name \"[ff00ff]Zhao Yun\"", s.Screen);
			Assert.Contains("V_LimitExchange/ItemGrid/item2/Title \"Limited\"", s.Screen);
			s.Click("V_LimitExchange/PreviewBtn");
			Assert.Contains("V_LimitExchange/TreasureGrid/treasure0/Name \"[ff00ff]Red Hare\"", s.Screen);
			s.Click("V_LimitExchange/ItemGrid/item0/RefreshBtn");
			s.Shows(p + "item5/Name \"[ff6400]Guan Yu\"");
			s.Click("V_LimitExchange/ItemGrid/item0/ExchangeBtn");
			s.Shows("V_OnlineRewardPopup/Grid/item0/Name \"[ff6400]Guan Yu\"");
			s.Shows(p + "item0/Nums \"2/10\"");
			Assert.Contains(p + "item1/Nums \"0/3\"", s.Screen);
			Assert.Contains("V_LimitExchange/ItemGrid/item0/TotalTimes \"4\"", s.Screen);
			s.Click("V_OnlineRewardPopup/ConfirmBtn");
			Assert.False(On(s, "V_OnlineRewardPopup"));
		}
	}

	[Fact]
	public void Limited_hero_ranks_players_and_draws_free_then_for_gold()
	{
		using (Session s = Open("10"))
		{
			// The rank list and its rewards come first. The free draw shows Zhao Yun and sets
			// MyInfos[1] to 130; a one-card gold draw at 280 then shows Guan Yu and sets
			// MyInfos[2] to 220.
			s.Shows("V_LimitHero/RankGrid/RankItem(Clone)#2/name \"2.Sun Quan\"");
			Assert.Contains("V_LimitHero/RankRewards[0] \"Zhao Yun、Advance Stone\"", s.Screen);
			Assert.Contains("V_LimitHero/Txt_Reward \"[ff6400]Guan Yu Soul[-]*10、[ffffff]Gold[-]*100。\"", s.Screen);
			s.Click("V_LimitHero/FreeGetBtn");
			s.Shows("V_ShopCard/HeroName \"[ff00ff]Zhao Yun\"");
			Assert.Contains("V_LimitHero/MyInfos[1] \"130\"", s.Screen);
			s.Click("V_ShopCard/CloseBtn");
			s.Click("V_LimitHero/GoldGetBtn");
			Assert.Contains("V_LimitHero/OneGodPrice \"280\"", s.Screen);
			Assert.Contains("V_LimitHero/TenGodPrice \"2500\"", s.Screen);
			s.Click("V_LimitHero/OneGodCard");
			s.Shows("V_ShopCard/HeroName \"[ff6400]Guan Yu\"");
			Assert.Contains("V_LimitHero/MyInfos[2] \"220\"", s.Screen);
		}
	}

	[Fact]
	public void Limited_hero_that_has_ended_shows_it_without_asking_again()
	{
		using (Session s = Open("10", With("38-9", d => { d["else"]["remaintime"] = "0"; d["else"]["freestatus"] = "false"; })))
		{
			// With remaintime 0 and freestatus false the screen reads "Ended", and over 100 frames
			// of 0.05 s no further 38-9 request may be logged.
			s.Shows("V_LimitHero/RemainTime \"Ended\"");
			int asked = 0;
			s.Server.Log = l => { if (l.StartsWith("php 38-9 ")) System.Threading.Interlocked.Increment(ref asked); };
			for (int i = 0; i < 100; i++) { UnityEngine.Engine.Frame(0.05f); System.Threading.Thread.Sleep(5); }
			Assert.Equal(0, asked);
		}
	}

	[Fact]
	public void Limited_hero_draw_refused_shows_the_reason()
	{
		// Replaces the answer of the second "when" entry of 38-9 with code 3803. The draw shows
		// this as not enough gold, and no card view opens.
		using (Session s = With("38-9", d => d["when"][1]["answer"] = JSON.Parse("{\"code\":3803}")))
		{
			Open("10", s).Click("V_LimitHero/GoldGetBtn");
			s.Click("V_LimitHero/OneGodCard");
			s.Shows("\"Not enough gold.\"");
			Assert.False(On(s, "V_ShopCard"));
		}
	}

	[Fact]
	public void Limited_shop_sells_an_offer_once_and_refuses_without_gold()
	{
		using (Session s = Open("25"))
		{
			string p = "V_LimitShop/grid/item(Clone)";
			s.Shows(p + "/titleName \"[00c8ff]Advance Stone (limited)\"");
			Assert.Contains(p + "#2/NowPrice \"1200\"", s.Screen);
			s.Click(p + "/buyBtn");
			s.Shows("V_LimitShop/RewardMC(Clone)/Grid/icon/Name \"[00c8ff]Advance Stone\"");
			// One purchase empties the first offer: num is 0 and its buy button is not clickable.
			// The second offer, at 1200, is refused for lack of gold.
			Assert.Contains(p + "/num \"0\"", s.Screen);
			Assert.DoesNotContain(p + "/buyBtn [click]", s.Screen);
			s.Click(p + "#2/buyBtn");
			s.Shows("\"Not enough gold.\"");
		}
	}

	[Fact]
	public void Lucky_wheel_spins_to_the_prize_the_server_chose()
	{
		using (Session s = Open("26"))
		{
			s.Shows("V_LimitWheel/rewardParent/15/Name \"[ff00ff]Red Hare\"");
			Assert.Contains("V_LimitWheel/costKC \"100\"", s.Screen);
			s.Click("V_LimitWheel/startBtn");
			// The start button is not clickable while the wheel turns and becomes clickable again
			// once the reward shows.
			Assert.DoesNotContain("V_LimitWheel/startBtn [click]", s.Screen);
			s.Shows("V_LimitWheel/RewardMC(Clone)/Grid/icon/Name \"[ff00ff]Green Dragon Blade\"");
			Assert.Contains("V_LimitWheel/startBtn [click]", s.Screen);
		}
	}

	[Fact]
	public void Lucky_wheel_without_the_gold_offers_a_recharge()
	{
		// A cost of 1000 leads to the recharge guide instead of a spin, and the start button stays
		// clickable.
		using (Session s = With("38-25", d => d["else"]["cost"] = "1000"))
		{
			Open("26", s).Click("V_LimitWheel/startBtn");
			s.Shows("V_GuideRecharge");
			Assert.Contains("V_LimitWheel/startBtn [click]", s.Screen);
		}
	}

	[Fact]
	public void Lucky_turn_shows_each_chest_and_turns_the_one_open()
	{
		using (Session s = Open("15"))
		{
			s.Shows("V_LuckyTurn/Grid/Item(Clone)#3/Name \"[00c8ff]Advance Stone\"");
			Assert.Contains("V_LuckyTurn/RechargeMoney \"100\"", s.Screen);
			Assert.DoesNotContain("FirestGetButton [click]", s.Screen);
			// Buttons[1] selects the silver chest, with 500 to recharge. Turning it is refused
			// with the server text, while the chest of Buttons[0] turns and grants copper.
			s.Click("V_LuckyTurn/Buttons[1]");
			s.Shows("V_LuckyTurn/LevelText \"[00c8ff]Silver Chest\"");
			Assert.Contains("V_LuckyTurn/RechargeMoney \"500\"", s.Screen);
			Assert.Contains("V_LuckyTurn/Grid/Item(Clone)#2/Name \"[ff00ff]Gold\"", s.Screen);
			s.Click("V_LuckyTurn/TurnButton");
			s.Shows("The server refused the request.");
			s.Click("V_LuckyTurn/Buttons[0]");
			s.Click("V_LuckyTurn/TurnButton");
			s.Shows("rewardMC(Clone)/Grid/icon/Name \"[ff00ff]Copper\"");
		}
	}

	[Fact]
	public void Lucky_turn_first_recharge_gift_is_claimed_after_a_recharge()
	{
		// buyfirst true makes the first-recharge gift claimable; after claiming, it reads
		// "Claimed" and grants 100.
		using (Session s = With("38-13", d => d["else"]["buyfirst"] = "true"))
		{
			Open("15", s).Click("V_LuckyTurn/FirestGetButton");
			s.Shows("V_LuckyTurn/text1 \"Claimed\"");
			Assert.Contains("rewardMC(Clone)/Grid/icon/Nums \"100\"", s.Screen);
			Assert.DoesNotContain("FirestGetButton [click]", s.Screen);
		}
	}

	[Fact]
	public void Month_card_shows_its_gift_and_orders_the_card_unpaid()
	{
		using (Session s = Home())
		{
			// Clears the SDK call log so the single call expected after confirming is the
			// month-card order.
			EldaRaSDK.Calls.Clear();
			s.Click("V_MainScene/MonthGiftBtn");
			s.Shows("V_MonthGift/ItemCount[0] \"[ff00ff]Gold X100\"");
			Assert.Contains("V_MonthGift/Title \"Month Card: 100 gold a day for 30 days\"", s.Screen);
			Assert.Contains("V_MonthGift/ScrollView/Item(Clone)#2/Name \"[00ff00]Stamina Potion\"", s.Screen);
			Assert.DoesNotContain("RecieveBtn [click]", s.Screen);
			s.Click("V_MonthGift/BuyBtn");
			s.Click("V_MonthGift/BuyConfirmBtn");
			s.Until(() => EldaRaSDK.Calls.Count == 1, "the order");
			Assert.Contains("sg.monthcard", EldaRaSDK.Calls[0]);
			// Settle(1) lets a moment pass. The card was only ordered, so the receive button stays
			// locked and Residue stays 0.
			s.Settle(1);
			Assert.DoesNotContain("RecieveBtn [click]", s.Screen);
			Assert.Contains("V_MonthGift/Residue \"0\"", s.Screen);
		}
	}

	[Fact]
	public void Month_card_held_claims_today_once()
	{
		// iscard true, canbuy false and residue 20 give a held card: there is no clickable buy
		// button, and today's claim works once.
		using (Session s = With("38-7", d => { d["else"]["iscard"] = "true"; d["else"]["canbuy"] = "false"; d["else"]["residue"] = "20"; }))
		{
			Home(s).Click("V_MainScene/MonthGiftBtn");
			s.Shows("V_MonthGift/Residue \"20\"");
			Assert.DoesNotContain("V_MonthGift/BuyBtn [click]", s.Screen);
			s.Click("V_MonthGift/RecieveBtn");
			s.Shows("V_MonthGift/RewardMC(Clone)/Grid/icon#2/Name \"[00ff00]Stamina Potion\"");
			Assert.DoesNotContain("RecieveBtn [click]", s.Screen);
		}
	}

	[Fact]
	public void Monthly_sign_in_shows_a_later_day_and_signs_today()
	{
		using (Session s = Home())
		{
			// A pushed Socket_11_4 update with logindaysreward -1 is what brings the month sign-in
			// button onto the main screen.
			s.Server.Push("10001", "Socket_11_4", "{\"code\":0,\"content\":{\"update\":{\"logindaysreward\":-1}}}");
			s.Shows("V_MainScene/MonthSigninBtn");
			s.Click("V_MainScene/MonthSigninBtn");
			s.Shows("V_MonthSign/ItemGrid/item(Clone)#7/Name \"[ff6400]Gold\"");
			Assert.Contains("V_MonthSign/ItemGrid/item(Clone)#2/VIPLevel \"V2 double\"", s.Screen);
			string day = "V_MonthSign/ItemGrid/item(Clone)#";
			// Day 4 only previews its item with a Confirm button, and SigninDay stays 2 after
			// confirming. Day 3 offers Sign In and raises SigninDay to 3.
			s.Click(day + "4/Button");
			Assert.Contains("V_MonthSign/InsName \"[00c8ff]Advance Stone\"", s.Screen);
			Assert.Contains("V_MonthSign/ConfirmBtnText \"Confirm\"", s.Screen);
			s.Click("V_MonthSign/ConfirmBtn");
			s.Settle();
			Assert.Contains("V_MonthSign/SigninDay \"2\"", s.Screen);
			s.Click(day + "3/Button");
			Assert.Contains("V_MonthSign/ConfirmBtnText \"Sign In\"", s.Screen);
			s.Click("V_MonthSign/ConfirmBtn");
			s.Shows("V_MonthSign/RewardMC(Clone)/Grid/icon/Name \"[ff00ff]Copper\"");
			Assert.Contains("V_MonthSign/SigninDay \"3\"", s.Screen);
		}
	}

	[Fact]
	public void Mystical_hero_is_opened_then_exchanges_and_refreshes()
	{
		using (Session s = Open("8"))
		{
			s.Shows("V_MysticalPeople/PreviewGrid/PreviewItem(Clone)#6/Name \"[ff6400]Zhao Yun Elite Card\"");
			Assert.Contains("V_MysticalPeople/PreviewJadesoul \"500\"", s.Screen);
			// The hero is bought through a confirm tip, after which the exchange grid shows. Item
			// #3 cannot be exchanged until RefreshBtn replaces the offers.
			s.Click("V_MysticalPeople/BuyForeverBtn");
			s.Shows("TipPanel(Clone)/Content \"Buy this hero?\"");
			s.Click("TipPanel(Clone)/ConfirmBtn");
			s.Shows("V_MysticalPeople/OpenJadesoul \"300\"");
			string item = "V_MysticalPeople/Grid/Item(Clone)";
			Assert.Contains(item + "#2/Item(Clone)/Name \"[ff00ff]Zhao Yun Card\"", s.Screen);
			Assert.DoesNotContain(item + "#3/ChangeBtn [click]", s.Screen);
			// Exchanging the first item grants Guan Yu Card and shows "Max: 1".
			s.Click(item + "/ChangeBtn");
			s.Shows("V_MysticalPeople/RewardMC(Clone)/Grid/icon/Name \"[ff6400]Guan Yu Card\"");
			Assert.Contains(item + "/Max \"Max: 1\"", s.Screen);
			s.Click("V_MysticalPeople/RefreshBtn");
			s.Shows(item + "/Item(Clone)/Name \"[00c8ff]Liao Hua Card\"");
			Assert.Contains(item + "#3/ChangeBtn [click]", s.Screen);
		}
	}
}
