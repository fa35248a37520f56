/*
 * Checks the start-up path up to the main screen: user data loading, the area list, role creation
 * through the tutorial fight, the invite code, data-version downloads, maintenance, a refused
 * login and a lost connection. Each test builds its own Session, and most only call LogIn when
 * they need the main screen. Server.Answers overrides and InviteCode steer a single branch. Until
 * polls a condition where the end point needs more than one visible text.
 */
using SimpleJSON;
using Xunit;

// Jobs 1-4: the start, the area list and login, role creation, the invite code.
public class StartTests
{
	[Fact]
	public void Start_loads_the_user_and_opens_the_main_screen()
	{
		using (Session s = new Session().LogIn())
		{
			// The user id 10001 is the same key that other tests pass to Server.Push and
			// Server.Drop.
			Assert.Equal("10001", (string)s.Core.Config["UserId"]);
			Assert.Equal("Kongming", s.Core.UserInfo["nickname"].Value);
			Assert.NotEmpty(s.Core.heroService.getAllHeros());
			Assert.Contains("V_PeopleInfo/Level \"12\"", s.Screen);
			Assert.Contains("V_GameMenu/HomeBtn [click]", s.Screen);
			Assert.Contains("Welcome to the Three Kingdoms!", s.Screen);
		}
	}

	[Fact]
	public void Area_list_shows_both_areas_and_picks_one()
	{
		using (Session s = new Session())
		{
			s.Shows("V_Login/Grid/AreaItem(Clone)#2/AreaName \"S2 Xuchang\"");
			Assert.Contains("V_Login/AreaListLastRoleName[0] \"Kongming\"", s.Screen);
			s.Click("V_Login/Grid/AreaItem(Clone)#2/BgBtn");
			Assert.Contains("\"Currently choose:S2 Xuchang\"", s.Screen);
		}
	}

	[Fact]
	public void Empty_area_creates_a_role_and_logs_in_with_it()
	{
		using (Session s = new Session())
		{
			s.Shows("S2 Xuchang");
			s.Click("V_Login/Grid/AreaItem(Clone)#2/BgBtn");
			s.Click("V_Login/AreaListLastBtn[0]");
			s.Shows("V_CreatRole");
			// A blank nickname is rejected with code 10268, which is checked in Logs rather than
			// on Screen. Player.Type then enters the name that is accepted.
			s.Player.Find("V_CreatRole/NickName").GetComponent<UIInput>().value = "";
			s.Click("V_CreatRole/CreatBtn");
			Assert.Contains(s.Core.getLanguageByCode(10268), s.Logs);
			s.Player.Type("V_CreatRole/NickName", "Zilong");
			s.Click("V_CreatRole/CreatBtn");
			// a level-1 role first plays the tutorial fight: click through its dialogue to the win screen
			s.Until(() =>
			{
				// Each poll clicks the dialogue button if one is showing, so the fight moves
				// forward without a fixed number of clicks.
				if (s.Player.Find("V_Battle/V_Dialog/VButton") != null) s.Player.Click("V_Battle/V_Dialog/VButton");
				return s.Player.Find("V_FightWin") != null;
			}, "the tutorial fight's end");
			s.Click("V_FightWin/ConfirmBtnClick");
			s.Until(() => s.Model<M_MainScene>("C_MainScene") != null, "the main screen");
			Assert.Equal("2", (string)s.Core.Config["AreaId"]);
			Assert.Equal("Zilong", s.Core.UserInfo["nickname"].Value);
		}
	}

	[Fact]
	public void Refused_login_shows_the_login_error_panel_which_restarts_the_login()
	{
		using (Session s = new Session())
		{
			// The refused area_login shows code 10030. The override is removed before the confirm,
			// so the restarted login gets the usual reply and the area list returns.
			s.Server.Answers["http/area_login"] = "{\"code\":10030,\"content\":{}}";
			s.Shows("S1 Luoyang");
			s.Click("V_Login/GameBtn");
			s.Shows("V_CommonTipsPanel/Tips");
			Assert.Contains(s.Core.getLanguageByCode(10030), s.Screen);
			s.Server.Answers.Remove("http/area_login");
			s.Click("V_CommonTipsPanel/ConfirmBtn");
			s.Until(() => s.Player.Find("V_CommonTipsPanel") == null && s.Screen.Contains("S1 Luoyang"), "the login again");
		}
	}

	[Fact]
	public void Invite_code_is_asked_for_before_the_area_list()
	{
		using (Session s = new Session())
		{
			// Setting InviteCode makes the invite panel appear before the area list. An empty code
			// gives code 10269, the wrong code gives code 10076, and ABC closes the panel.
			s.Server.InviteCode = "ABC";
			s.Shows("V_InviteCode");
			s.Click("V_InviteCode/ConfirmBtn");
			Assert.Contains(s.Core.getLanguageByCode(10269), s.Screen);
			s.Player.Find("V_InviteCode/InputCode").GetComponent<UIInput>().value = "XYZ";
			s.Click("V_InviteCode/ConfirmBtn");
			s.Until(() => s.Screen.Contains(s.Core.getLanguageByCode(10076)), "the wrong-code tip");
			s.Player.Find("V_InviteCode/InputCode").GetComponent<UIInput>().value = "ABC";
			s.Click("V_InviteCode/ConfirmBtn");
			s.Shows("S1 Luoyang");
			Assert.Null(s.Player.Find("V_InviteCode"));
		}
	}

	[Fact]
	public void Newer_data_version_is_downloaded_before_the_login()
	{
		using (Session s = new Session())
		{
			// The dataurl points at the test server's own HttpPort. Data version 2 must be
			// recorded in SceneConfig by the time the area list shows.
			s.Server.Answers["http/user_init"] = "{\"dataversion\":2,\"dataurl\":\"http://127.0.0.1:" + s.Server.HttpPort + "/gamedata.sql\",\"maintenance\":\"\",\"update\":\"\"}";
			s.Shows("S1 Luoyang");
			Assert.Equal(2, SceneConfig.instance().getDataVersion());
		}
	}

	[Fact]
	public void Maintenance_shows_its_panel()
	{
		using (Session s = new Session())
		{
			s.Server.Answers["http/user_init"] = "{\"dataversion\":1,\"maintenance\":\"Back at noon\",\"update\":\"\"}";
			s.Shows("V_CommonTipsPanel/Tips \"Back at noon\"");
		}
	}

	[Fact]
	public void Lost_connection_shows_the_reconnect_panel_which_reconnects()
	{
		using (Session s = new Session().LogIn())
		{
			// Dropping user 10001's connection shows code 10026. Confirming closes the panel, and
			// the state machine returns to StateGame.
			s.Server.Drop("10001");
			s.Shows("V_CommonTipsPanel/Tips");
			Assert.Contains(s.Core.getLanguageByCode(10026), s.Screen);
			s.Click("V_CommonTipsPanel/ConfirmBtn");
			s.Until(() => s.Player.Find("V_CommonTipsPanel") == null, "the panel to close");
			s.Until(() => s.Core.SM is StateGame, "the game again");
		}
	}
}
