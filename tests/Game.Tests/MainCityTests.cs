/*
 * Covers the main city and the panels around it by logging in, entering past the announcement
 * screen, then clicking, typing and injecting socket pushes while checking the screen text. Home
 * is the usual start. Tests that need other player data first edit the server's answers and pass
 * their own Session into Home. The announcement test stops at LogIn so it can see the announcement
 * list. Push feeds server messages written with single quotes, On checks whether a UI object
 * exists, and the level-up tests start from a stage fight run through BattleTests.
 */
using System.IO;
using SimpleJSON;
using Xunit;

// Jobs 5-19: main city, bottom menu, top bar, player info, menu, announcements, system notice, chat and feedback,
// player card, rankings, atlas, recommended lineups, level-up, new system, guide.
public class MainCityTests
{
	/// <summary>
	/// With no session given, Home makes a new one. Tests pass their own when they must change
	/// server answers before LogIn, since the login answers are read during LogIn.
	/// </summary>
	static Session Home(Session s = null)
	{
		s = (s ?? new Session()).LogIn();
		s.Click("V_Announce/EntergameBtn");
		return s;
	}

	// A push from another player or the operator, given as a hand run gives it.
	static void Push(Session s, string head, string content)
	{
		// Every single quote becomes a double quote, so test JSON needs no escaping. Content that
		// holds an apostrophe would be changed too.
		s.Player.Push(head, content.Replace('\'', '"'));
	}

	/// <summary>
	/// Checks presence rather than text, for markers such as red dots that carry no label.
	/// </summary>
	static bool On(Session s, string path) { return s.Player.Find(path) != null; }

	[Fact]
	public void Main_screen_shows_red_dots_and_opens_features()
	{
		using (Session s = Home())
		{
			Assert.Contains("V_MainScene/LoginDayCardTips \"Claim your card today\"", s.Screen);
			// On the default data, mail has a red dot, the pet button is shown and heroes have no
			// red dot. The push tests below change these.
			Assert.True(On(s, "V_MainScene/MailRed") && On(s, "V_MainScene/PetBtn") && !On(s, "V_MainScene/GeneralsRed"));
			s.Click("V_MainScene/AdviceBtn");
			s.Shows("V_AdviceGroup");
		}
	}

	[Fact]
	public void Locked_features_show_their_tip()
	{
		using (Session s = new Session())
		{
			// The answer is parsed and edited as JSON rather than by string replacement, so level
			// 9 and a closed friend module are set on the fields themselves.
			JSONNode user = JSON.Parse(File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json")));
			user["userinfo"]["level"] = "9";
			user["modules"]["friend"] = "false";
			s.Server.Answers["php/11-1"] = user.ToString();
			// Home gets this session so the edited php/11-1 answer is already in place when it
			// logs in.
			Home(s);
			Assert.False(On(s, "V_MainScene/PetBtn"));
			s.Click("V_MainScene/FamousGeneralBtn");
			s.Shows("\"Famous generals unlock at level 15.\"");
			s.Click("V_MainScene/FriendBtn");
			s.Shows("\"This feature is not open yet.\"");
			s.Click("V_MainScene/ChatBtn");
			// A typed message is needed so the tip comes from the level lock rather than from the
			// empty-message check seen in the chat test.
			s.Player.Type("V_Chat/SendMsg", "Hi");
			s.Click("V_Chat/SendBtn");
			s.Shows("\"Chat unlocks at level 10.\"");
		}
	}

	[Fact]
	public void Bottom_menu_goes_home_and_shows_the_bag_red_dot()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/MenuBtn");
			Assert.DoesNotContain("V_MainScene", s.Screen);
			s.Click("V_GameMenu/HomeBtn");
			Assert.Contains("V_MainScene/MenuBtn", s.Screen);
			// An update push with props set to 1 should light the bag dot, and opening the bag
			// must clear it again.
			Push(s, "Socket_11_4", "{'update':{'props':1}}");
			s.Until(() => On(s, "V_GameMenu/BagRed"), "the bag red dot");
			s.Click("V_GameMenu/BagBtn");
			s.Shows("V_Bag");
			Assert.False(On(s, "V_GameMenu/BagRed"));
		}
	}

	[Fact]
	public void Top_bar_follows_server_pushes()
	{
		using (Session s = Home())
		{
			// A user info push changes only the gold shown. The update push then sets the hero dot
			// and clears the mail dot in one message, and the Socket_10_2 push ends in the
			// disconnected notice.
			Push(s, "Socket_11_1", "{'userinfo':{'gold':'800'},'modules':{}}");
			s.Shows("V_PeopleInfo/Gold \"800\"");
			Push(s, "Socket_11_4", "{'update':{'hero':1,'mail':0}}");
			s.Until(() => On(s, "V_MainScene/GeneralsRed") && !On(s, "V_MainScene/MailRed"), "the red dots");
			Push(s, "Socket_10_2", "{}");
			s.Shows("You have been disconnected.");
		}
	}

	[Fact]
	public void Player_info_shows_the_role_and_renames_it()
	{
		using (Session s = Home())
		{
			s.Click("V_PeopleInfo/BgClick");
			Assert.Contains("V_UserInfo/UserId \"1010001\"", s.Screen);
			s.Click("V_UserInfo/OpenChangeNameBtn");
			s.Player.Type("V_UserInfo/ChangeName", "Wolong");
			s.Click("V_UserInfo/ChangeNameBtn");
			s.Shows("\"Name changed.\"");
			// A successful rename shows the new name and leaves 400 gold, so the rename has a gold
			// cost.
			Assert.Contains("V_UserInfo/Name \"[ff00ff]Wolong\"", s.Screen);
			Assert.Contains("V_PeopleInfo/Gold \"400\"", s.Screen);
		}
	}

	[Fact]
	public void Rename_checks_an_empty_name_and_shows_a_refusal()
	{
		using (Session s = Home())
		{
			s.Click("V_PeopleInfo/BgClick");
			s.Click("V_UserInfo/ChangeNameBtn");
			// An empty name is refused by the client. The taken name, Zhongda, is refused by the
			// server, and the old name Kongming stays.
			s.Shows("\"Please enter a name.\"");
			s.Player.Type("V_UserInfo/ChangeName", "Zhongda");
			s.Click("V_UserInfo/ChangeNameBtn");
			s.Shows("\"That nickname is already taken.\"");
			Assert.Contains("V_UserInfo/Name \"[ff00ff]Kongming\"", s.Screen);
		}
	}

	[Fact]
	public void Menu_toggles_music_and_exchanges_a_code()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/MenuBtn");
			s.Click("V_Menu/ListBtn[1]");
			Assert.Contains("V_Menu/BgMusic sprite=sclience_h", s.Screen);
			s.Click("V_Menu/ListBtn[5]");
			// The code is written into the label directly instead of through Type. The wrong code
			// must show the language tip 10030 before the right one pays out 50 of the first
			// reward.
			UILabel code = s.Player.Find("V_Menu/cardid").GetComponent<UILabel>();
			code.text = "WRONG";
			s.Click("V_Menu/ExchangeBtn");
			s.Shows(s.Core.getLanguageByCode(10030));
			code.text = "GIFT2016";
			s.Click("V_Menu/ExchangeBtn");
			s.Shows("Grid/icon/Nums \"50\"");
			Assert.Contains("Grid/icon#2/Name \"[00ff00]Stamina Potion\"", s.Screen);
		}
	}

	[Fact]
	public void Switch_account_returns_to_the_area_list_and_logs_in_again()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/MenuBtn");
			// Switching account must drop the in-game menu. The first press of GameBtn shows the
			// last area, S1 Luoyang, and the second enters the game.
			s.Click("V_Menu/ListBtn[6]");
			s.Shows("V_Login/GameBtn");
			Assert.DoesNotContain("V_GameMenu", s.Screen);
			s.Click("V_Login/GameBtn");
			s.Shows("V_Login/LastLogin \"S1 Luoyang\"");
			s.Click("V_Login/GameBtn");
			s.Shows("V_MainScene/MenuBtn");
		}
	}

	[Fact]
	public void Announcements_show_after_login_and_from_the_menu()
	{
		using (Session s = new Session().LogIn())
		{
			Assert.Contains("V_Announce/ScrollView/Item(Clone)#2/Title \"Events\"", s.Screen);
			s.Click("V_Announce/EntergameBtn");
			s.Click("V_MainScene/MenuBtn");
			s.Click("V_Menu/ListBtn[4]");
			s.Shows("V_Announce/ScrollView/Item(Clone)/Title \"Welcome\"");
			s.Click("V_Announce/EntergameBtn");
			// Only the menu's later announcement request is made to fail. The error code's tip
			// must show and no announcement panel may open.
			s.Server.Answers["http/public_notice"] = "{\"code\":10030,\"content\":{}}";
			s.Click("V_Menu/ListBtn[4]");
			s.Shows(s.Core.getLanguageByCode(10030));
			Assert.DoesNotContain("V_Announce", s.Screen);
		}
	}

	[Fact]
	public void System_notice_scrolls_pushed_notices_and_shows_posts()
	{
		using (Session s = Home())
		{
			// A notice type scrolls in the system notice object, while a post opens a separate
			// clone of it.
			Push(s, "Socket_10_3", "[{'type':'notice','msg':'Zhongda won the arena!','count':1}]");
			s.Shows("V_SystemNotice/FlyNoticeText \"Zhongda won the arena!\"");
			Push(s, "Socket_10_3", "[{'type':'post','msg':'Restart at noon.','count':1}]");
			s.Shows("V_SystemNotice(Clone)/FlyNoticeText \"Restart at noon.\"");
		}
	}

	[Fact]
	public void Chat_lists_sends_and_receives_messages()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/ChatBtn");
			s.Shows("ChatItemLeft(Clone)/Content \"Anyone for the world boss?\"");
			// Sending with an empty input shows the empty tip. A real message appears as the
			// second right-side item and empties the input.
			s.Click("V_Chat/SendBtn");
			s.Shows("\"Message cannot be empty.\"");
			s.Player.Type("V_Chat/SendMsg", "Hi all");
			s.Click("V_Chat/SendBtn");
			s.Shows("ChatItemRight(Clone)#2/Content \"Hi all\"");
			Assert.Contains("V_Chat/SendMsg input=\"\"", s.Screen);
			s.Click("V_Chat/TabBtns[1]");
			Assert.Contains("ChatItemLeft(Clone)/Content \"Thanks for the help.\"", s.Screen);
		}
	}

	[Fact]
	public void Feedback_lists_answers_and_sends_a_question()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/ChatBtn");
			s.Click("V_Chat/TabBtns[3]");
			s.Click("V_Chat/FeedTabBtn[1]");
			s.Shows("FeedItem(Clone)#2/Content \"Try the shop.\"");
			s.Click("V_Chat/FeedTabBtn[0]");
			s.Click("V_Chat/FeedSend");
			s.Shows("\"Message cannot be empty.\"");
			s.Player.Type("V_Chat/InputContent", "The game lags.");
			s.Click("V_Chat/FeedSend");
			// Success is shown by the thanks panel existing, and the question box must be emptied.
			s.Until(() => On(s, "V_Chat/FeedSuccessObj"), "the thanks panel");
			Assert.Contains("V_Chat/InputContent input=\"\"", s.Screen);
		}
	}

	[Fact]
	public void Player_card_adds_a_friend_leaves_a_message_and_shows_the_lineup()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/ChatBtn");
			s.Shows("ChatItemLeft(Clone)/IconBtn");
			s.Click("V_Chat/Scrollview/ChatItemLeft(Clone)/IconBtn");
			// The card belongs to the first chat speaker, shown at level 15. The later squad and
			// chat checks expect that player to be Zhongda.
			Assert.Contains("V_IconInfo/Level \"15\"", s.Screen);
			s.Click("V_IconInfo/AddFriendBtn");
			s.Shows("\"Friend request sent.\"");
			s.Click("V_IconInfo/LeaveMsgSendBtn");
			s.Shows("\"Message cannot be empty.\"");
			s.Player.Type("V_IconInfo/LeaveMsgInput", "See you.");
			s.Click("V_IconInfo/LeaveMsgSendBtn");
			s.Shows("\"Message sent.\"");
			s.Click("V_IconInfo/CheckInfoBtn");
			s.Shows("V_ViewOtherSquad/OtherUserName \"[ffff00][ffffff]Zhongda\"");
			// Opening chat from the card fills the recipient field with that player's name.
			s.Click("V_IconInfo/ChatBtn");
			Assert.Contains("V_Chat/SendName input=\"Zhongda\"", s.Screen);
		}
	}

	[Fact]
	public void Rankings_list_each_tab_and_open_player_cards()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/RankingBtn");
			s.Shows("FightRankingItem(Clone)/MidLabel2 \"[00c8ff]Zhongda\"");
			Assert.Contains("V_Ranking/Ranking \"Rank: 2\"", s.Screen);
			// The pet tab's first row opens the other player's card, while the second row is the
			// role itself and opens the role's own info instead.
			s.Click("V_Ranking/TabBtns[6]");
			s.Shows("PetRankingItem(Clone)#2/MidLabel2 \"Fire Qilin\"");
			s.Click("V_Ranking/Grid/PetRankingItem(Clone)/IconClick");
			Assert.Contains("V_IconInfo/Name \"[00c8ff]Zhongda\"", s.Screen);
			s.Click("V_IconInfo/CloseBtn");
			s.Click("V_Ranking/Grid/PetRankingItem(Clone)#2/IconClick");
			Assert.Contains("V_UserInfo/Name \"[ff00ff]Kongming\"", s.Screen);
		}
	}

	[Fact]
	public void Atlas_counts_owned_heroes_and_switches_tabs()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/MenuBtn");
			s.Click("V_Menu/ListBtn[3]");
			// The atlas counts 3 owned heroes out of 5, and lists both owned and unowned names.
			s.Shows("V_Atlas/HeroText \"3/5\"");
			Assert.Contains("Item(Clone)/Name \"Zhao Yun\"", s.Screen);
			Assert.Contains("Item(Clone)/Name \"[00c8ff]Liao Hua\"", s.Screen);
			Assert.Contains("V_Atlas/TotalText[1] \"1/1\"", s.Screen);
			// The chosen type button takes the bt_006 sprite, and returning goes back to the menu.
			s.Click("V_Atlas/TypeBtns[1]");
			s.Shows("V_Atlas/TypeBtns[1] sprite=bt_006");
			s.Click("V_Atlas/ReturnBtn");
			Assert.Contains("V_Menu/ListBtn[3]", s.Screen);
		}
	}

	[Fact]
	public void Recommended_lineups_list_their_heroes_and_open_the_atlas()
	{
		using (Session s = Home())
		{
			s.Click("V_MainScene/AdviceBtn");
			s.Shows("AdviceItem(Clone)/ContentTips \"Guan Yu and Zhang Fei fight best side by side.\"");
			Assert.Contains("HeroIconParent/HeroItem(Clone)#2/Name \"[ff00ff]Zhang Fei\"", s.Screen);
			s.Click("V_AdviceGroup/AtlasBtn");
			s.Shows("V_Atlas/HeroText");
		}
	}

	[Fact]
	public void Copy_fight_level_up_shows_the_level_up_popup()
	{
		using (Session s = BattleTests.Stage(1)) // its copy fight raises the level-12 role to 13
		{
			s.Shows("V_LevelUp/Level \"13\"");
			s.Click("V_LevelUp/ConfirmBtn");
			Assert.DoesNotContain("V_LevelUp", s.Screen);
			Assert.DoesNotContain("V_NewSystem", s.Screen);
		}
	}

	[Fact]
	public void New_system_waits_for_the_fight_to_end_even_from_the_level_up_shortcuts()
	{
		using (Session s = BattleTests.Stage(1))
		{
			s.Shows("V_LevelUp/Level \"13\"");
			// The arena shortcut only closes the level-up popup. Neither the arena nor the new
			// system may open until the fight win panel is confirmed. After that the new system
			// popup appears and the copy screen shows level 13.
			s.Click("V_LevelUp/ArenaBtn");
			Assert.DoesNotContain("V_LevelUp", s.Screen);
			Assert.DoesNotContain("V_Arena", s.Screen);
			Assert.DoesNotContain("V_NewSystem", s.Screen);
			s.Click("V_FightWin/ConfirmBtnClick");
			s.Shows("V_NewSystem/TitleTips \"Trial Tower is now open!\"");
			Assert.Contains("V_NewSystem/Intro \"Climb the tower floor by floor for rich rewards.\"", s.Screen);
			Assert.Contains("V_CopyPoint/Level \"13\"", s.Screen);
		}
	}

	[Fact]
	public void New_system_goes_to_its_screen_and_starts_its_guide()
	{
		using (Session s = BattleTests.Stage(1))
		{
			s.Shows("V_LevelUp/Level \"13\"");
			s.Click("V_LevelUp/ConfirmBtn");
			s.Click("V_FightWin/ConfirmBtnClick");
			// Going to the new system opens the activity screen and starts a three-step guide,
			// each tap of the background moving on, and the guide closes after the last step.
			s.Click("V_NewSystem/GotoBtn");
			Assert.Contains("V_Activity", s.Screen);
			Assert.Contains("V_Guide/Dialog \"The Trial Tower is open! Climb it for rich rewards.\"", s.Screen);
			s.Click("V_Guide/BgBtn");
			Assert.Contains("V_Guide/Dialog \"Tap the Trial Tower to enter.\"", s.Screen);
			s.Click("V_Guide/BgBtn");
			Assert.Contains("V_Guide/Dialog \"Tap Challenge to fight the first floor.\"", s.Screen);
			s.Click("V_Guide/BgBtn");
			Assert.DoesNotContain("V_Guide", s.Screen);
		}
	}
}
