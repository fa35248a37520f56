/*
 * Checks the shared popups by driving them from screens that open them: claiming the first
 * reward-center entry opens the reward window, the bag's expand button opens a confirm dialog, and
 * an update field in the user_init answer opens the upgrade panel. Claimed leaves the session on
 * the reward window once a second icon has its name.
 */
using UnityEngine;
using Xunit;

// Jobs 164-168: reward window, item icon, item tips, confirm dialog (TipPanel), the upgrade panel (C_CommonTipsPanel).
public class PopupTests
{
	const string W = "RewardWindow(Clone)/";

	static Session Claimed()
	{
		Session s = new Session().LogIn();
		s.Click("V_MainScene/RewardCenter");
		s.Shows("V_RewardCenter/ScrollView/Item(Clone)/RecieveBtn [click]");
		s.Click("V_RewardCenter/ScrollView/Item(Clone)/RecieveBtn");
		// Waiting for the second icon's name means both rewards are drawn before any test asserts
		// on them.
		s.Shows(W + "Grid/icon#2/Name");
		return s;
	}

	[Fact]
	public void Reward_window_shows_each_reward_as_an_icon_and_closes()
	{
		using (Session s = Claimed())
		{
			Assert.Contains(W + "Grid/icon/Icon sprite=yinbi_xiao", s.Screen);
			Assert.Contains(W + "Grid/icon/Name \"[ff00ff]Copper\"", s.Screen);
			Assert.Contains(W + "Grid/icon#2/IconBg sprite=props_3", s.Screen);
			Assert.Contains(W + "Grid/icon#2/Nums \"2\"", s.Screen);
			s.Click(W + "ConfirmBtn");
			Assert.DoesNotContain("RewardWindow", s.Screen);
			Assert.Contains("V_RewardCenter", s.Screen);
		}
	}

	[Fact]
	public void An_item_icon_opens_its_tips_a_resource_icon_nothing()
	{
		using (Session s = Claimed())
		{
			// The first icon is copper, a resource, so its click opens no tips; the second, an
			// item, opens them.
			s.Click(W + "Grid/icon/IconBtn");
			Assert.DoesNotContain("V_PropItemTips", s.Screen);
			s.Click(W + "Grid/icon#2/IconBtn");
			Assert.Contains("V_PropItemTips/Name \"[00ff00]Stamina Potion\"", s.Screen);
			Assert.Contains("V_PropItemTips/Intro \"Restores 20 stamina.\"", s.Screen);
			Assert.Contains("V_PropItemTips/Num \"2\"", s.Screen);
			s.Click("V_PropItemTips/CloseBtn");
			Assert.DoesNotContain("V_PropItemTips", s.Screen);
		}
	}

	[Fact]
	public void Confirm_dialog_cancels_or_runs_its_action()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_GameMenu/BagBtn");
			s.Click("V_Bag/ExpandBtn");
			// The expected text is built from language codes 10060 and 10015 around "25", so the
			// check follows the loaded language table.
			Assert.Contains("TipsPanel(Clone)/Content \"" + s.Core.getLanguageByCode(10060) + "25" + s.Core.getLanguageByCode(10015) + "\"", s.Screen);
			s.Click("TipsPanel(Clone)/CancelBtn");
			Assert.DoesNotContain("TipsPanel", s.Screen);
			s.Click("V_Bag/ExpandBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			Assert.DoesNotContain("TipsPanel", s.Screen);
			s.Shows(s.Core.getLanguageByCode(10061));
		}
	}

	[Fact]
	public void Upgrade_panel_opens_the_new_client_or_quits()
	{
		using (Session s = new Session())
		{
			// A non-empty update field in the user_init answer makes the game show the upgrade
			// panel instead of going on to login.
			s.Server.Answers["http/user_init"] = "{\"dataversion\":1,\"maintenance\":\"\",\"update\":\"http://example.com/game.apk\"}";
			s.Shows("V_CommonTipsPanel/Tips \"" + s.Core.getLanguageByCode(10077) + "\"");
			s.Click("V_CommonTipsPanel/ConfirmBtn");
			Assert.Equal("http://example.com/game.apk", Application.openedURL);
			// Application's quit flag is static, so it is reset before the cancel click and again
			// at the end so no later test inherits it.
			Application.isQuitting = false;
			s.Click("V_CommonTipsPanel/CancelBtn");
			Assert.True(Application.isQuitting);
			Application.isQuitting = false;
		}
	}
}
