/*
 * Exercises friends, mail, mine mail and the reward center, including the result screens reached
 * from a spar and from a mail replay. Friends logs in, opens the friend list and waits for the
 * first entry. Menu opens that entry's menu and presses one of its buttons. Input writes straight
 * into a UIInput so that a following confirm can read the text. The constants F, Item, M and R
 * build node paths, and a #n suffix picks the nth clone with the same name.
 */
using System.IO;
using Xunit;

// Jobs 66-69: friends, mail, mine mail, reward center; 157-158: the spar and mail replay result screens.
public class SocialTests
{
	/// <summary>
	/// Item points at the first friend clone, Zhou Yu, so every Menu call acts on that friend.
	/// </summary>
	const string F = "V_FriendsMain/", Item = F + "FriendPanel/FriendItem(Clone)/", M = "V_Mail/Grid/MailItem(Clone)";

	static Session Friends()
	{
		Session s = new Session().LogIn();
		s.Click("V_MainScene/FriendBtn");
		s.Shows(Item + "Name \"Zhou Yu\"");
		return s;
	}

	/// <summary>
	/// Writes the value on the node's UIInput component. Find must return a node carrying UIInput,
	/// or this line throws a NullReferenceException.
	/// </summary>
	static void Input(Session s, string path, string text) { s.Player.Find(path).GetComponent<UIInput>().value = text; }

	/// <summary>
	/// Button indices as the tests below use them: 0 leaves a word, 1 views the squad, 2 starts a
	/// spar, 3 asks to remove and 4 blacklists.
	/// </summary>
	static void Menu(Session s, int button)
	{
		s.Click(Item + "GreenBtn");
		s.Click(F + "FriendBtn[" + button + "]");
	}

	[Fact]
	public void Friends_list_pages_and_the_friend_menu_acts()
	{
		using (Session s = Friends())
		{
			Assert.Contains(Item + "State \"Online\"", s.Screen);
			Assert.Contains("FriendItem(Clone)#2/State \"Offline\"", s.Screen);
			Assert.Contains(F + "FriendNum \"3/100\"", s.Screen);
			// MoreFriend loads the next page, which is checked by the third entry, Lu Meng,
			// appearing.
			s.Click(F + "FriendPanel/FriendItem(Clone)#3/MoreFriend");
			s.Shows("FriendItem(Clone)#3/Name \"Lu Meng\"");
			s.Click(Item + "GreenBtn");
			Assert.Contains(F + "FriendComName \"[ffffff] Friend [01D3EB]Zhou Yu [ffffff]:\"", s.Screen);
			s.Click(F + "FriendBtn[0]");
			// An empty message is rejected. The menu is then reopened through Menu before any text
			// is entered.
			s.Click(F + "LeaveWordComfirm");
			s.Shows("Message cannot be empty.");
			Menu(s, 0);
			Input(s, F + "LeaveWordText", "Hello");
			s.Click(F + "LeaveWordComfirm");
			s.Shows("Message sent.");
			Menu(s, 3);
			Assert.Contains(F + "DelectNam \"[ffffff]Remove [01D3EB]Zhou Yu [ffffff]?\"", s.Screen);
			s.Click(F + "DelectComfirm");
			s.Shows("Friend removed.");
			Menu(s, 4);
			s.Shows("Added to the blacklist.");
			Menu(s, 1);
			s.Shows("V_ViewOtherSquad/OtherUserName \"[ffff00][ffffff]Zhou Yu\"");
		}
	}

	[Fact]
	public void Recommended_players_can_be_searched_and_asked_to_be_friends()
	{
		using (Session s = Friends())
		{
			s.Click(F + "TabBtns[1]");
			s.Shows("NewFriendPanel/FriendItem(Clone)/Name \"Sun Shangxiang\"");
			Input(s, F + "SearchName", "Gan Ning");
			s.Click(F + "SearchFriend");
			s.Shows("NewFriendPanel/FriendItem(Clone)/Name \"Gan Ning\"");
			Assert.DoesNotContain("Sun Shangxiang", s.Screen);
			s.Click(F + "NewFriendPanel/FriendItem(Clone)/GreenBtn");
			s.Click(F + "AddConfirm");
			s.Shows("Friend request sent.");
			// A name with no match leaves the search with nothing to show, and the
			// no-recommendations tip appears.
			Input(s, F + "SearchName", "Nobody");
			s.Click(F + "SearchFriend");
			s.Shows("No recommended players now.");
		}
	}

	[Fact]
	public void Stamina_is_sent_and_claimed_and_the_black_list_released()
	{
		using (Session s = Friends())
		{
			s.Click(Item + "BlueBtn");
			s.Shows("Stamina sent.");
			s.Click(F + "OneKeySend");
			s.Shows("Stamina sent to all friends.");
			s.Click(F + "TabBtns[2]");
			// The stamina tab lists a friend whose gift is from Today first and one from Yesterday
			// second. Five claims remain before the single claim.
			s.Shows(F + "PowerScroll/FriendItem(Clone)#2/State \"Yesterday\"");
			Assert.Contains(F + "PowerScroll/FriendItem(Clone)/State \"Today\"", s.Screen);
			Assert.Contains(F + "GetPowerRemain \"5\"", s.Screen);
			s.Click(F + "PowerScroll/FriendItem(Clone)/OtherBtn");
			s.Shows("Stamina claimed.");
			s.Click(F + "GetAllPower");
			s.Shows("Endurance +2");
			s.Click(F + "TabBtns[3]");
			s.Shows(F + "BlackPanel/FriendItem(Clone)/Name \"Cao Ren\"");
			s.Click(F + "BlackPanel/FriendItem(Clone)/GreenBtn");
			s.Click(F + "BlackCancleComfirm");
			s.Shows("Removed from the blacklist.");
		}
	}

	/// <summary>
	/// The first friend's spar ends on the win screen. Report shows language code 10024, and
	/// Comfirm returns to the friend list with no V_Battle left. The second friend's spar ends on
	/// the lost screen and returns the same way.
	/// </summary>
	[Fact]
	public void A_spar_ends_on_its_result_screen_which_goes_back_to_friends()
	{
		using (Session s = Friends())
		{
			Menu(s, 2);
			s.Shows(F + "CanChallenge \"Spars with this friend today: 1/2\"");
			s.Click(F + "ChallengeComfirm");
			s.Shows("V_FriendPvPWin/Comfirm [click]");
			s.Click("V_FriendPvPWin/Report");
			s.Shows(s.Core.getLanguageByCode(10024));
			s.Click("V_FriendPvPWin/Comfirm");
			s.Shows(Item + "Name \"Zhou Yu\"");
			Assert.DoesNotContain("V_Battle", s.Screen);
			// Menu only targets the first friend, so the second friend's menu is opened by hand
			// here.
			s.Click(F + "FriendPanel/FriendItem(Clone)#2/GreenBtn");
			s.Click(F + "FriendBtn[2]");
			s.Click(F + "ChallengeComfirm");
			s.Shows("V_FriendPvPLost/Comfirm [click]");
			s.Click("V_FriendPvPLost/Comfirm");
			s.Shows(Item + "Name \"Zhou Yu\"");
		}
	}

	/// <summary>
	/// The first mail accepts and the second replies. The seventh carries a reward, whose text Btn2
	/// shows and whose 5000 item Btn1 claims. Loading more ends on No mail. Tab 3 only lists the
	/// maintenance mail, and tab 2 lists messages that can be answered.
	/// </summary>
	[Fact]
	public void Mail_lists_by_tab_answers_friends_and_claims_rewards()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/MailBtn");
			s.Shows(M + "/Btn1Label \"Accept\"");
			Assert.Contains(M + "#2/Btn1Label \"Reply\"", s.Screen);
			Assert.Contains(M + "#7/Grid/icon1/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click(M + "#7/Btn2");
			Assert.Contains("V_Mail/text \"Your arena rank reward.\"", s.Screen);
			s.Click(M + "#7/Btn1");
			s.Shows("V_Mail/SignInRewardMC(Clone)/Grid/icon/Nums \"5000\"");
			s.Click("V_Mail/more");
			s.Shows("No mail.");
			s.Click("V_Mail/TabBtns[3]");
			s.Shows(M + "/Title \"Maintenance\"");
			Assert.DoesNotContain(M + "#2", s.Screen);
			s.Click("V_Mail/TabBtns[2]");
			s.Shows(M + "#2/Title \"Message\"");
			s.Click(M + "#2/Btn1");
			// An empty reply is rejected before the text is written, just as for a friend's
			// message.
			s.Click(M + "#2/ReplayWordComfirm");
			s.Shows("Message cannot be empty.");
			Input(s, M + "#2/ReplayWordText", "Yes");
			s.Click(M + "#2/ReplayWordComfirm");
			s.Shows("Mail sent.");
		}
	}

	[Fact]
	public void A_mail_replay_ends_on_its_result_screen_which_goes_back_to_mail()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/MailBtn");
			s.Shows(M + "#3/Btn2Label \"View\"");
			s.Click(M + "#3/Btn2");
			// A won replay reached from mail ends on V_CheckPvPWin, and its confirm goes back to
			// the mail list without leaving V_Battle behind.
			s.Shows("V_CheckPvPWin/Comfirm [click]");
			s.Click("V_CheckPvPWin/Comfirm");
			s.Shows(M + "#5/Title \"Treasure\"");
			Assert.DoesNotContain("V_Battle", s.Screen);
			s.Click(M + "#5/Btn2");
			s.Shows("V_CheckPvPLost/Comfirm [click]");
			// On the lost screen, FriendTeam opens the opponent's squad. After that, Comfirm still
			// closes the lost screen and returns to mail.
			s.Click("V_CheckPvPLost/FriendTeam");
			s.Shows("V_ViewOtherSquad/OtherUserName");
			s.Click("V_CheckPvPLost/Comfirm");
			s.Shows(M + "#5/Title \"Treasure\"");
			Assert.DoesNotContain("V_CheckPvPLost", s.Screen);
		}
	}

	[Fact]
	public void A_refused_friend_team_brings_the_replay_result_back()
	{
		using (Session s = new Session().LogIn())
		{
			// Route php/18-20 is refused. Pressing FriendTeam then brings back the lost result
			// with V_Battle still on screen, instead of the squad view seen in the accepted case.
			s.Server.Answers["php/18-20"] = "{\"code\":10030,\"content\":{}}";
			s.Click("V_MainScene/MailBtn");
			s.Shows(M + "#5/Title \"Treasure\"");
			s.Click(M + "#5/Btn2");
			s.Shows("V_CheckPvPLost/Comfirm [click]");
			s.Click("V_CheckPvPLost/FriendTeam");
			s.Shows("V_CheckPvPLost/Comfirm [click]");
			Assert.Contains("V_Battle", s.Screen);
		}
	}

	[Fact]
	public void Mine_mail_lists_only_mine_mails_and_claims_them()
	{
		using (Session s = new Session().LogIn())
		{
			// The mine mail screen is opened by controller name. Only two mails are listed, so a
			// third clone must not exist.
			s.Player.Open("C_MineralMail");
			s.Shows("V_MineralMail/ScrollView/Item(Clone)#2/Title \"Mine reward\"");
			Assert.Contains("Item(Clone)/Title \"Mine\"", s.Screen);
			Assert.DoesNotContain("Item(Clone)#3", s.Screen);
			s.Click("V_MineralMail/ScrollView/Item(Clone)#2/Btn1");
			s.Shows("V_MineralMail/SignInRewardMC(Clone)/Grid/icon/Nums \"5000\"");
			s.Click("V_MineralMail/recieveBtn");
			s.Shows("Rewards claimed.");
			s.Click("V_MineralMail/moreBtn");
			s.Shows("No more records.");
		}
	}

	const string R = "V_RewardCenter/ScrollView/Item(Clone)";

	[Fact]
	public void Reward_center_shows_claims_one_or_all()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/RewardCenter");
			s.Shows(R + "#2/Title \"Mine reward\"");
			Assert.Contains(R + "/Grid/Item(Clone)#2/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click(R + "/CheckBtn");
			Assert.Contains("V_RewardCenter/InstructionContent \"Your arena rank reward.\"", s.Screen);
			s.Click(R + "/RecieveBtn");
			Assert.Contains(R + "/RecieveBtn/btn1text \"Claimed\"", s.Screen);
			s.Shows("RewardWindow(Clone)/Grid/icon/Nums \"5000\"");
			s.Click("V_RewardCenter/ReceiveAllBtn");
			s.Shows("Rewards claimed.");
			Assert.Contains(R + "#2/RecieveBtn/btn1text \"Claimed\"", s.Screen);
			s.Click("V_RewardCenter/MoreBtn");
			s.Shows("No rewards to claim.");
		}
	}

	[Fact]
	public void A_full_bag_stops_claiming_with_its_message()
	{
		using (Session s = new Session())
		{
			// Lowering the bag limit from 100 to 1 fills the bag at login, so the first claim
			// fails with language code 10020 and no button turns to Claimed.
			s.Server.Answers["php/11-1"] = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json")).Replace("\"props\": \"100\"", "\"props\": \"1\"");
			s.LogIn();
			s.Click("V_MainScene/RewardCenter");
			s.Shows(R + "/RecieveBtn [click]");
			s.Click(R + "/RecieveBtn");
			s.Shows(s.Core.getLanguageByCode(10020));
			Assert.DoesNotContain("Claimed", s.Screen);
		}
	}
}
