/*
 * Drives the shop, recruit, recharge, VIP and quick-buy screens through a logged-in Session and
 * checks the rendered text that Screen exposes. Each test clicks node paths, waits on text with
 * Shows or Until, and compares gold and counters before and after an action. Several tests swap
 * one server reply by putting a route key into Server.Answers, or rewrite the login data before
 * LogIn, so that a refusal or a locked feature can be seen. Removing the key lets the next request
 * on that route get its usual reply again, and tests rely on this to retry. Shop is the shared
 * entry point: it opens the store from the game menu and waits for the 500 gold header.
 */
using System.IO;
using Xunit;

// Jobs 55-65: shop, recruit, recruit preview, gift preview, buy quantity, recharge, VIP, VIP level, recharge prompt, not-enough quick buy, buy attempts.
public class ShopTests
{
	/// <summary>
	/// Opens the store and waits until the gold label reads 500, so later gold checks read as
	/// differences from that start. It returns the same session so that it can wrap new
	/// Session().LogIn() inside a using block.
	/// </summary>
	static Session Shop(Session s)
	{
		s.Click("V_GameMenu/ShopBtn");
		s.Shows("V_Shop/Gold \"500\"");
		return s;
	}

	[Fact]
	public void Shop_lists_props_and_gifts_and_buys_a_gift()
	{
		using (Session s = Shop(new Session().LogIn()))
		{
			s.Shows("[ffffff] until free");
			Assert.Contains("V_Shop/RedTips1 \"1\"", s.Screen);
			// Btns[1] is the prop tab and Btns[2] the gift tab. The daily cap of 9 checked here is
			// the same bound the buy-quantity test runs into.
			s.Click("V_Shop/Btns[1]");
			s.Shows("V_Shop/Grid/1/Name \"Advance Stone\"");
			Assert.Contains("V_Shop/Grid/1/Price \"100\"", s.Screen);
			Assert.Contains("V_Shop/Grid/1/MaxNumTip \"Can buy 9 more today\"", s.Screen);
			s.Click("V_Shop/Btns[2]");
			s.Shows("V_Shop/Grid/1/BuyBtnLabel \"Bought\"");
			// Gift 0 has no button label before the purchase and reads Bought after it, which is
			// how the test ties the 500 to 400 gold drop to this gift.
			Assert.DoesNotContain("V_Shop/Grid/0/BuyBtnLabel", s.Screen);
			s.Click("V_Shop/Grid/0/BuyBtn");
			Assert.Contains("V_Shop/GiftName \"Small VIP Pack\"", s.Screen);
			s.Click("V_Shop/GiftConfirmBtn");
			s.Shows("Item bought.");
			Assert.Contains("V_Shop/Gold \"400\"", s.Screen);
			Assert.Contains("V_Shop/Grid/0/BuyBtnLabel \"Bought\"", s.Screen);
		}
	}

	/// <summary>
	/// One god recruit takes gold from 500 to 200, so it costs 300. The ten-draw price of 2800 is
	/// more than 500, so the ten-draw is tried first and must fail without spending anything.
	/// </summary>
	[Fact]
	public void Recruit_draws_a_hero_and_the_ten_draw_needs_gold()
	{
		using (Session s = Shop(new Session().LogIn()))
		{
			s.Click("V_Shop/CardBtns[1]");
			s.Shows("V_ShopCard/HeroName \"[ff00ff]Zhang Fei\"");
			// Only a prefix is matched here, with no closing quote, so more text may follow the
			// count after the colour tag.
			s.Shows("V_Shop/MidCardTips \"[00ff00]2");
			s.Click("V_ShopCard/CloseBtn");
			s.Click("V_Shop/CardBtns[2]");
			Assert.Contains("V_Shop/GodNums \"6\"", s.Screen);
			Assert.Contains("V_Shop/TenGodPrice \"2800\"", s.Screen);
			s.Click("V_Shop/TenGodCard");
			s.Shows("Not enough gold.");
			s.Click("V_Shop/OneGodCard");
			s.Shows("V_ShopCard/HeroName \"[ff6400]Guan Yu\"");
			Assert.Contains("V_Shop/Gold \"200\"", s.Screen);
		}
	}

	[Fact]
	public void Recruit_preview_lists_the_heroes_of_each_pool()
	{
		using (Session s = Shop(new Session().LogIn()))
		{
			s.Click("V_Shop/BuyPreviewBtn");
			Assert.Contains("V_ShopPreview/Tips \"Heroes from the normal recruit:\"", s.Screen);
			// #2 and #3 pick the second and third clone of the same icon prefab under one parent,
			// so the same hero sits at a different index in each pool.
			Assert.Contains("HeroIconMC(Clone)#2/Name \"[00c8ff]Liao Hua\"", s.Screen);
			Assert.DoesNotContain("Guan Yu", s.Screen);
			s.Click("V_ShopPreview/TabBtns[1]");
			Assert.Contains("V_ShopPreview/HeroIconParent/HeroIconMC(Clone)/Name \"[ff6400]Guan Yu\"", s.Screen);
			Assert.Contains("HeroIconMC(Clone)#3/Name \"[00c8ff]Liao Hua\"", s.Screen);
			s.Click("V_ShopPreview/CloseBtn");
			// The close button must remove the preview node entirely, not just hide its text,
			// because Find has to return null.
			Assert.Null(s.Player.Find("V_ShopPreview"));
		}
	}

	[Fact]
	public void Gift_preview_lists_what_the_pack_holds()
	{
		using (Session s = Shop(new Session().LogIn()))
		{
			s.Click("V_Shop/Btns[2]");
			s.Shows("V_Shop/Grid/1/IconBtn");
			s.Click("V_Shop/Grid/1/IconBtn");
			Assert.Contains("V_GiftPreview/VipLevel \"3\"", s.Screen);
			Assert.Contains("RewardItem(Clone)/Name \"[00c8ff]Advance Stone\"", s.Screen);
			Assert.Contains("RewardItem(Clone)#2/Name \"[00c8ff]Liao Hua\"", s.Screen);
			Assert.Contains("RewardItem(Clone)#3/Num \"Owned: 5000\"", s.Screen);
		}
	}

	/// <summary>
	/// The quantity starts at 1. AddTen would give 11, but it is capped at the 9 left today. DecTen
	/// from 9 stops at 1 instead of going below it, and the price falls back to 100. Buying that
	/// one item lowers gold from 500 to 400 and the daily remainder from 9 to 8.
	/// </summary>
	[Fact]
	public void Buy_quantity_stays_within_the_daily_limit_and_buys()
	{
		using (Session s = Shop(new Session().LogIn()))
		{
			s.Click("V_Shop/Btns[1]");
			s.Shows("V_Shop/Grid/1/BuyBtn");
			s.Click("V_Shop/Grid/1/BuyBtn");
			string p = "V_Shop/BuyPropItemParent/BuyPropItem(Clone)/";
			Assert.Contains(p + "PropNums \"Owned: 2\"", s.Screen);
			s.Click(p + "PropAddTenBtn");
			Assert.Contains(p + "BuyPropNums \"9\"", s.Screen);
			Assert.Contains(p + "PropPrice \"1300\"", s.Screen);
			s.Click(p + "PropDecTenBtn");
			Assert.Contains(p + "BuyPropNums \"1\"", s.Screen);
			Assert.Contains(p + "PropPrice \"100\"", s.Screen);
			s.Click(p + "PropConfirmBtn");
			s.Shows("Item bought.");
			Assert.Contains("V_Shop/Gold \"400\"", s.Screen);
			Assert.Contains("V_Shop/Grid/1/MaxNumTip \"Can buy 8 more today\"", s.Screen);
		}
	}

	/// <summary>
	/// A first-recharge push makes the recharge button appear. Route php/11-7 is first refused with
	/// code 10030, so the screen must not open; the route is then removed so that the usual reply
	/// is used.
	/// </summary>
	[Fact]
	public void Recharge_orders_but_an_unpaid_purchase_grants_nothing()
	{
		using (Session s = new Session().LogIn())
		{
			// TGameSDK.Orders is static, so it is cleared first. Otherwise orders left by other
			// tests would change the count that Until waits on.
			TGameSDK.Orders.Clear();
			s.Server.Push("10001", "Socket_11_4", "{\"code\":0,\"content\":{\"update\":{\"firstrecharge\":0}}}");
			s.Shows("V_MainScene/RechargeBtn");
			s.Server.Answers["php/11-7"] = "{\"code\":10030,\"content\":{}}";
			s.Click("V_MainScene/RechargeBtn");
			s.Shows("The server refused the request.");
			Assert.Null(s.Player.Find("V_Recharge"));
			s.Server.Answers.Remove("php/11-7");
			s.Click("V_MainScene/RechargeBtn");
			s.Shows("V_Recharge/ProgressLabel \"100/300\"");
			// 100 of 300 already recharged leaves 300 − 100 = 200 gold to go, which is the number
			// in the tip.
			Assert.Contains("V_Recharge/RechargeTip1 \"Recharge 200 more gold for the next VIP level.\"", s.Screen);
			string item = "V_Recharge/Table/RechargeItem(Clone)#2/";
			Assert.Contains(item + "Name \"First buy: 300 + 300 bonus\"", s.Screen);
			Assert.Contains(item + "IconNum \"$4.99\"", s.Screen);
			// A refused order_create must show the failure tip and leave Orders empty, so no SDK
			// order goes out before the server accepts one.
			s.Server.Answers["http/order_create"] = "{\"code\":10030,\"content\":{}}";
			s.Click(item + "RechargeBtn");
			s.Shows("The order failed, please try again.");
			Assert.Empty(TGameSDK.Orders);
			s.Server.Answers.Remove("http/order_create");
			s.Click(item + "RechargeBtn");
			s.Until(() => TGameSDK.Orders.Count == 1, "the order");
			Assert.Contains("\"product_id\":\"sg.gold300\"", TGameSDK.Orders[0]);
			// The order is never paid. After Settle(1), gold is still 500 and progress is still
			// 100/300, so placing an order alone credits nothing.
			s.Settle(1);
			Assert.Contains("V_PeopleInfo/Gold \"500\"", s.Screen);
			Assert.Contains("V_Recharge/ProgressLabel \"100/300\"", s.Screen);
		}
	}

	/// <summary>
	/// Level 1 is full at 100/100, and RightBtn moves to level 2 at 100/300. Three LeftBtn presses
	/// from 2 end at 0: 2→1→0, and the third press stays at 0.
	/// </summary>
	[Fact]
	public void Vip_shows_each_level_with_its_gift()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_PeopleInfo/VIPBtn");
			Assert.Contains("V_VIP/PercentNum \"100/100\"", s.Screen);
			Assert.Contains("V_VIP/Content \"VIP 1: elite copy resets 1, trial tower buys 1 a day.\"", s.Screen);
			Assert.Contains("V_VIP/Grid/GiftItem(Clone)/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click("V_VIP/RightBtn");
			Assert.Contains("V_VIP/VipLevelLabel \"2\"", s.Screen);
			Assert.Contains("V_VIP/PercentNum \"100/300\"", s.Screen);
			s.Click("V_VIP/LeftBtn");
			s.Click("V_VIP/LeftBtn");
			s.Click("V_VIP/LeftBtn");
			Assert.Contains("V_VIP/VipLevelLabel \"0\"", s.Screen);
		}
	}

	[Fact]
	public void Vip_level_item_describes_its_level()
	{
		using (Session s = new Session().LogIn())
		{
			// Nothing opens it: built as the VIP screen's LevelItem.
			s.Click("V_PeopleInfo/VIPBtn");
			// The item is built on the LevelItem node of the open VIP screen and given row 11 of
			// sg_vip. Without the VIPBtn click above, Find would have no node to build on.
			C_VipLevelDes c = new C_VipLevelDes();
			c.Build(s.Player.Find("V_VIP/LevelItem"), s.Core.Model);
			c.Modeler.setInfo(s.Core.getData("sg_vip", "11"), 11);
			Assert.Contains("V_VIP/LevelItem/LevelDes \"VIP 11: elite copy resets 6, trial tower buys 4 a day.\"", s.Screen);
			Assert.Contains("V_VIP/LevelItem/VipLevel1 sprite=vipnum_1", s.Screen);
		}
	}

	/// <summary>
	/// Unlocking pet slot 4 without enough gold leads to the guide-recharge panel. That panel shows
	/// the same 200-gold gap and the VIP 2 sprite, and its recharge button replaces it with
	/// V_Recharge.
	/// </summary>
	[Fact]
	public void Recharge_prompt_for_too_little_gold_shows_the_next_vip_gift_and_opens_recharge()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/PetBtn");
			s.Shows("V_PetMain/Unlocks[4]");
			s.Click("V_PetMain/Unlocks[4]");
			s.Click("TipsPanelT(Clone)/ConfirmBtn");
			s.Shows("V_GuideRecharge/VipTips \"Recharge 200 more gold for the next VIP level.\"");
			Assert.Contains("V_GuideRecharge/NextVipLevel[0] sprite=vipnum_2", s.Screen);
			Assert.Contains("V_GuideRecharge/Grid/GiftItem(Clone)/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click("V_GuideRecharge/RechargeBtn");
			s.Shows("V_Recharge/ProgressLabel");
			Assert.Null(s.Player.Find("V_GuideRecharge"));
		}
	}

	/// <summary>
	/// Logs in through AreaListLastBtn[1] instead of the default button. Using the token before
	/// owning one gives Not enough resources. Buying one for 30 gold raises OwnNums to 1, and using
	/// it drops OwnNums back to 0. The log check confirms that no exception was logged along the
	/// way.
	/// </summary>
	[Fact]
	public void An_exchange_refused_for_want_of_prestige_opens_the_quick_buy_that_buys_and_uses_the_token()
	{
		using (Session s = new Session().LogIn("V_Login/AreaListLastBtn[1]"))
		{
			s.Click("V_GameMenu/ActivityBtn");
			s.Click("V_Activity/ArenaBtn");
			s.Click("V_Arena/TabBtns[2]");
			s.Shows("ExchangeItem(Clone)#2/Name \"Guan Yu\"");
			s.Click("V_Arena/Grid/ExchangeItem(Clone)#2/ExchangeBtn");
			s.Click("ExchangeProp(Clone)/PropConfirmBtn");
			s.Shows("V_NotEnoughTips/Name \"Prestige Token： +100\"");
			Assert.Contains("V_NotEnoughTips/Content \"Not enough prestige.\"", s.Screen);
			Assert.Contains("V_NotEnoughTips/CostGold \"30\"", s.Screen);
			s.Click("V_NotEnoughTips/UseBtn");
			Assert.Contains("Not enough resources.", s.Screen);
			s.Click("V_NotEnoughTips/BuyBtn");
			s.Shows("V_NotEnoughTips/OwnNums \"1\"");
			Assert.Contains("\"Bought.\"", s.Screen);
			s.Click("V_NotEnoughTips/UseBtn");
			s.Shows("V_NotEnoughTips/OwnNums \"0\"");
			Assert.DoesNotContain(s.Logs, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void Buy_attempts_popup_resets_the_elite_tries()
	{
		using (Session s = new Session())
		{
			// The elite copy data is read from the server's data directory, and remainnums is
			// rewritten from 3 to 0 before LogIn, so the add button offers a reset. string.Replace
			// matches the exact text, including the space after the colon. If the file's
			// formatting differs, nothing is replaced and the test starts with 3 tries.
			s.Server.Answers["php/17-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/17-1.json")).Replace("\"remainnums\": \"3\"", "\"remainnums\": \"0\"");
			s.LogIn();
			s.Click("V_GameMenu/ActivityBtn");
			s.Click("V_Activity/EliteCopyBtn");
			s.Shows("V_DuplicateElite/AddBtn");
			s.Click("V_DuplicateElite/AddBtn");
			Assert.Contains("V_BuyCountTips/Title \"Reset for 20 gold?\"", s.Screen);
			Assert.Contains("V_BuyCountTips/BuyNums \"Resets today: 0\"", s.Screen);
			Assert.Contains("Buys a day at your VIP level: 1\"", s.Screen);
			s.Click("V_BuyCountTips/ConfirmBtn");
			s.Shows("Tries reset.");
			Assert.Null(s.Player.Find("V_BuyCountTips"));
			// After the 20-gold reset is confirmed, the popup closes and tries return to 3.
			Assert.Contains("V_DuplicateElite/EliteCopyTips \"Tries left: 3\"", s.Screen);
		}
	}

	[Fact]
	public void Closed_store_closed_recharge_and_a_full_bag_show_their_tips()
	{
		using (Session s = new Session())
		{
			// Edits the login user data before LogIn: store and recharge are closed, and the bag
			// limit drops from 100 to 1 so that the bag is already full.
			s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json"))
				.Replace("\"store\": true", "\"store\": false").Replace("\"recharge\": true", "\"recharge\": false").Replace("\"props\": \"100\"", "\"props\": \"1\"");
			s.LogIn();
			s.Click("V_GameMenu/ShopBtn");
			Assert.Contains("This feature is not open yet.", s.Screen);
			Assert.Null(s.Player.Find("V_Shop"));
			// A pushed module update reopens the store. Until then waits for Core.Modules to show
			// it before Shop clicks the button; clicking earlier could still hit the closed-store
			// tip.
			s.Server.Push("10001", "Socket_11_1", "{\"code\":0,\"content\":{\"modules\":{\"store\":true}}}");
			s.Until(() => s.Core.Modules["store"].AsBool, "the store to open");
			// Recharge stays closed even inside the store. A recruit is then stopped by the full
			// bag, and no card screen appears.
			Shop(s).Click("V_Shop/RechargeBtn");
			Assert.Null(s.Player.Find("V_Recharge"));
			s.Click("V_Shop/CardBtns[1]");
			Assert.Contains("Your item bag is full.", s.Screen);
			Assert.Null(s.Player.Find("V_ShopCard"));
		}
	}
}
