/*
 * Walks the guild features through the UI: the guild list, the hall and its menus, members,
 * management, the message board and log, building, the shop, worship, the guild copy rooms and the
 * guild war. Most tests start from InGuild, which edits the stored login answer so the user
 * belongs to guild 1, then opens the hall. CopyRoom and War build on InGuild to reach the copy
 * rooms and the war screen. Data applies one text replacement to a stored answer, and the result
 * goes into Server.Answers before the request that needs it. Server.Push delivers a named socket
 * message with a JSON body.
 */
using System.IO;
using Xunit;

// Jobs 70-84: guild list/create/join, hall, members, management, message board, log, building, shop, worship,
// guild copy (chapters, room, invite, fight order, fight report) and the guild war.
public class GuildTests
{
	// The server's answer for a code with one text replaced ("old>new").
	static string Data(Session s, string code, string change = null)
	{
		// change is split on '>' into the old and new text, so neither part may contain '>'.
		// string.Replace swaps every occurrence; for example, "\"rank\": \"2\">\"rank\": \"0\""
		// turns each rank 2 into rank 0. Without a change, the file text is returned as it is.
		string text = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/" + code + ".json"));
		return change == null ? text : text.Replace(change.Split('>')[0], change.Split('>')[1]);
	}

	// Logs in as a member of guild 1 ("Red Cliff") and opens its hall; the user's and the hall's answers may be changed.
	static Session InGuild(string user = null, string hall = null)
	{
		Session s = new Session();
		// The user's change is applied first, then team_id "0" becomes "1" on the result. A change
		// must therefore leave the exact "team_id": "0" text in place for membership to apply.
		s.Server.Answers["php/11-1"] = Data(s, "11-1", user).Replace("\"team_id\": \"0\"", "\"team_id\": \"1\"");
		// Without a hall change, the stored hall answer is served unchanged.
		if (hall != null) s.Server.Answers["php/36-2"] = Data(s, "36-2", hall);
		s.LogIn();
		s.Click("V_MainScene/GuildBtn");
		// Every caller waits for the hall at level 3, so a hall change must leave the level as it
		// is.
		s.Shows("V_GuildMain/GuildName \"Red Cliff Lv.3\"");
		return s;
	}

	[Fact]
	public void Guild_list_applies_and_creating_a_guild_opens_its_hall()
	{
		// Without a team, the guild button opens the guild list. Applying turns the row's label
		// into "Cancel", and creating a guild sets team_id to "1" in Core.UserInfo.
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/GuildBtn");
			s.Shows("V_GuildCreate/Wrap/1/Name \"Wei Vanguard\"");
			Assert.Contains("V_GuildCreate/Wrap/2/Members \"18/30\"", s.Screen);
			s.Click("V_GuildCreate/Wrap/1/Btn");
			s.Shows("V_GuildCreate/Wrap/1/BtnLabel \"Cancel\"");
			s.Click("V_GuildCreate/CreateBtn");
			s.Player.Type("V_GuildCreate/GuildInputName", "Red Cliff");
			s.Click("V_GuildCreate/CoinCreateBtn");
			s.Shows("Guild created.");
			s.Shows("V_GuildMain/GuildName \"Red Cliff Lv.3\"");
			Assert.Equal("1", s.Core.UserInfo["team_id"].Value);
		}
	}

	[Fact]
	public void Guild_list_checks_the_name_and_the_keyword_and_shows_a_refusal()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/GuildBtn");
			s.Shows("Wei Vanguard");
			// Creating without a name, creating for gold and searching without a keyword are each
			// refused with their own message.
			s.Click("V_GuildCreate/CoinCreateBtn");
			s.Shows("Please enter a guild name.");
			s.Player.Type("V_GuildCreate/GuildInputName", "Red Cliff");
			s.Click("V_GuildCreate/GoldCreateBtn");
			s.Shows("Not enough gold.");
			s.Click("V_GuildCreate/SearchBtn");
			s.Shows("Please enter a keyword.");
			s.Player.Type("V_GuildCreate/SearchInput", "Wu");
			s.Click("V_GuildCreate/SearchBtn");
			// Until waits for the old list to disappear before the search result is checked.
			s.Until(() => !s.Screen.Contains("Wei Vanguard"), "the search result");
			Assert.Contains("V_GuildCreate/Wrap/1/Name \"Wu Navy\"", s.Screen);
			s.Player.Type("V_GuildCreate/SearchInput", "Nobody");
			s.Click("V_GuildCreate/SearchBtn");
			s.Shows("No guild found.");
		}
	}

	[Fact]
	public void Guild_hall_shows_the_guild_and_upgrades_a_building()
	{
		// teamfight false in the user's answer makes the war button refuse. The hall shows no
		// fifth upgrade button.
		using (Session s = InGuild("\"teamfight\": true>\"teamfight\": false"))
		{
			Assert.Contains("V_GuildMain/PersonalContribution \"320\"", s.Screen);
			Assert.Contains("V_GuildMain/GuildNum \"3/30\"", s.Screen);
			Assert.DoesNotContain("UpgradeBtns[4]", s.Screen);
			s.Click("V_GuildMain/UpgradeBtns[0]");
			Assert.Contains("Spend 4000 guild EXP", s.Screen);
			// Confirming the 4000 EXP upgrade raises the hall from Lv.3 to Lv.4.
			s.Click("V_GuildMain/UpgradePop(Clone)/ConfirmBtn");
			s.Shows("V_GuildMain/GuildName \"Red Cliff Lv.4\"");
			s.Click("V_GuildMain/GangFightBtn");
			s.Shows("This feature is not open yet.");
			s.Click("V_GuildMain/OtherGuildsBtn");
			s.Shows("V_GuildCreate/Wrap/2/Name \"Wu Navy\"");
			// Rows of other guilds take no click while the user already belongs to a guild.
			Assert.DoesNotContain("Wrap/2/Btn [click]", s.Screen);
			s.Click("V_GuildCreate/BackBtn");
			s.Click("GuildBtnMenu(Clone)/CloseBtn");
			s.Shows("V_MainScene/GuildBtn");
		}
	}

	[Fact]
	public void A_member_expelled_while_in_the_hall_goes_to_the_guild_list()
	{
		using (Session s = InGuild())
		{
			// The removal names the same user id that the message is addressed to. This sends the
			// user back to the guild list with team_id "0".
			s.Server.Push("10001", "Socket_36_1", "{\"code\":0,\"content\":{\"teamaction\":\"remove\",\"userinfo\":{\"user_id\":\"10001\"}}}");
			s.Shows("You were expelled from the guild.");
			s.Shows("V_GuildCreate/Wrap/1/BtnLabel \"Apply\"");
			Assert.Equal("0", s.Core.UserInfo["team_id"].Value);
		}
	}

	[Fact]
	public void Members_list_approves_an_applicant_and_the_leader_kicks_a_member()
	{
		using (Session s = InGuild())
		{
			s.Click("GuildBtnMenu(Clone)/MembersBtn");
			s.Shows("V_GuildMember/Grid/2/MemberName \"Lu Su\"");
			Assert.Contains("Offline", s.Screen);
			s.Click("V_GuildMember/Grid/2/JunwuBtn");
			Assert.Contains("V_GuildMember/JunwuPop(Clone)/BtnLabels[4] \" Kick out\"", s.Screen);
			s.Click("V_GuildMember/JunwuPop(Clone)/Btns[4]");
			// Kicking goes through Btns[4] and a nested confirmation, and Until waits for the name
			// to leave the list.
			s.Click("V_GuildMember/JunwuPop(Clone)/tipPanel(Clone)/ConfirmBtn");
			s.Until(() => !s.Screen.Contains("Lu Su"), "Lu Su leaving the list");
			s.Click("V_GuildMember/AuditBtn");
			s.Shows("V_GuildMember/AuditGrid/0/Name \"Gan Ning\"");
			// Approving the only applicant empties the audit list.
			s.Click("V_GuildMember/AuditGrid/0/AgreenBtn");
			s.Shows("No applications.");
			Assert.DoesNotContain("Gan Ning", s.Screen);
		}
	}

	[Fact]
	public void A_plain_member_has_no_management_and_can_leave_the_guild()
	{
		// Rank "0" in the hall answer hides the manager and notice buttons. On the user's own row
		// 0, Btns[0] is "Leave Guild".
		using (Session s = InGuild(hall: "\"rank\": \"2\">\"rank\": \"0\""))
		{
			Assert.DoesNotContain("ManagerBtn", s.Screen);
			Assert.DoesNotContain("AnnouncementBtn", s.Screen);
			s.Click("GuildBtnMenu(Clone)/MembersBtn");
			s.Shows("Kongming");
			s.Click("V_GuildMember/Grid/0/JunwuBtn");
			Assert.Contains("\"Leave Guild\"", s.Screen);
			s.Click("V_GuildMember/JunwuPop(Clone)/Btns[0]");
			s.Shows("You left the guild.");
			s.Shows("V_MainScene/GuildBtn");
			Assert.Equal("0", s.Core.UserInfo["team_id"].Value);
		}
	}

	[Fact]
	public void Management_edits_the_notice_the_introduction_and_the_password()
	{
		using (Session s = InGuild())
		{
			s.Click("V_GuildMain/AnnouncementBtn");
			Assert.Contains("V_GuildInput/Title \"Edit Notice\"", s.Screen);
			s.Player.Type("V_GuildInput/Input[0]", "Meet at the camp.");
			s.Click("V_GuildInput/ConfirmBtn");
			s.Shows("V_GuildMain/Announcement \"Meet at the camp.\"");
			s.Click("GuildBtnMenu(Clone)/ManagerBtn");
			s.Click("V_GuildManager/BtnMenu[0]");
			Assert.Contains("V_GuildInput/Title \"Edit Introduction\"", s.Screen);
			s.Click("V_GuildInput/ConfirmBtn");
			s.Shows("Saved.");
			s.Click("GuildBtnMenu(Clone)/ManagerBtn");
			s.Click("V_GuildManager/BtnMenu[1]");
			// Only the second field is filled, so the passwords differ. Filling the third with the
			// same text lets the change go through.
			s.Player.Type("V_ChangeguildPassword/Input[1]", "abc");
			s.Click("V_ChangeguildPassword/ConfirmBtn");
			s.Shows("The passwords do not match.");
			s.Player.Type("V_ChangeguildPassword/Input[2]", "abc");
			s.Click("V_ChangeguildPassword/ConfirmBtn");
			s.Shows("Password changed.");
			s.Click("GuildBtnMenu(Clone)/ManagerBtn");
			// With three members, leaving through BtnMenu[3] is refused.
			s.Click("V_GuildManager/BtnMenu[3]");
			s.Shows("Remove all other members before leaving.");
		}
	}

	[Fact]
	public void The_last_member_disbands_the_guild_with_the_password()
	{
		// With "members" set to "1", BtnMenu[3] asks for the password and disbands the guild.
		using (Session s = InGuild(hall: "\"members\": \"3\">\"members\": \"1\""))
		{
			s.Click("GuildBtnMenu(Clone)/ManagerBtn");
			s.Click("V_GuildManager/BtnMenu[3]");
			s.Player.Type("V_GuildPasswordValid/Input[0]", "abc");
			s.Click("V_GuildPasswordValid/ConfirmBtn");
			s.Shows("The guild was disbanded.");
			s.Shows("V_MainScene/GuildBtn");
		}
	}

	[Fact]
	public void Message_board_lists_and_posts_messages()
	{
		using (Session s = InGuild())
		{
			s.Click("V_GuildMain/MessageBtn");
			s.Shows("V_GuildMessage/Grid/0/Content \"The east wind is coming.\"");
			Assert.Contains("V_GuildMessage/LeftTimes \"5\"", s.Screen);
			// The new message goes to row 0 and pushes the old one to row 1. The messages left
			// drop from 5 to 4.
			s.Player.Type("V_GuildMessage/Input", "Borrow arrows with straw boats.");
			s.Click("V_GuildMessage/MessageBtn");
			s.Shows("V_GuildMessage/Grid/0/Content \"Borrow arrows with straw boats.\"");
			Assert.Contains("V_GuildMessage/Grid/1/Content \"The east wind is coming.\"", s.Screen);
			Assert.Contains("V_GuildMessage/LeftTimes \"4\"", s.Screen);
		}
	}

	[Fact]
	public void Activity_log_lists_the_guild_events()
	{
		using (Session s = InGuild())
		{
			s.Click("GuildBtnMenu(Clone)/DynamicBtn");
			s.Shows("Zhou Yu donated to the guild hall.");
			Assert.Contains("Lu Su joined the guild.", s.Screen);
			s.Click("V_GuildMove/closeBtn");
			s.Shows("V_GuildMain/GuildName");
		}
	}

	[Fact]
	public void Building_donates_and_vip_builds_need_vip_5()
	{
		using (Session s = InGuild())
		{
			s.Click("V_GuildMain/ModuleBtns[0]");
			s.Shows("V_GuildBuild/BuildDynamic \"[ffff00]Zhou Yu");
			Assert.Contains("V_GuildBuild/NextLevelNeed \"4000\"", s.Screen);
			// Btns[3] is refused below VIP 5. Btns[0] donates: contribution goes from 320 in the
			// hall to 370, and guild EXP reaches 5050 against the 4000 needed.
			s.Click("V_GuildBuild/Btns[3]");
			s.Shows("Requires VIP 5.");
			s.Click("V_GuildBuild/Btns[0]");
			s.Shows("V_GuildBuild/BulidExp \"5050\"");
			Assert.Contains("V_GuildBuild/PersonalContribute \"370\"", s.Screen);
			Assert.Contains("V_GuildBuild/Coin \"18000\"", s.Screen);
		}
	}

	[Fact]
	public void Shop_exchanges_contribution_for_an_item()
	{
		using (Session s = InGuild())
		{
			s.Click("V_GuildMain/ModuleBtns[2]");
			s.Shows("V_GuildShop/Grid/0/Price \"50\"");
			// Buying the 50-point item takes contribution from 320 to 270. The second tab is
			// refused below level 3.
			s.Click("V_GuildShop/Grid/0/BuyBtn");
			s.Shows("V_GuildShop/CurContribute \"270\"");
			s.Click("V_GuildShop/Tab2Btn");
			s.Shows("Requires level 3");
		}
	}

	[Fact]
	public void Worship_once_for_contribution_then_once_for_gold()
	{
		using (Session s = InGuild())
		{
			s.Click("V_GuildMain/ModuleBtns[1]");
			s.Shows("V_GuildVisitsGuangong/LeftNum \"20\"");
			// The first worship takes the count from 20 to 19 and contribution from 320 to 350.
			// The second needs the CanbaiPop confirmation, brings the count to 18 and removes the
			// button.
			s.Click("V_GuildVisitsGuangong/CanbBaiBtn");
			s.Shows("V_GuildVisitsGuangong/LeftNum \"19\"");
			Assert.Contains("V_GuildVisitsGuangong/PersonalContribute \"350\"", s.Screen);
			s.Click("V_GuildVisitsGuangong/CanbBaiBtn");
			s.Click("V_GuildVisitsGuangong/CanbaiPop(Clone)/ConfirmBtn");
			s.Shows("V_GuildVisitsGuangong/LeftNum \"18\"");
			Assert.DoesNotContain("CanbBaiBtn", s.Screen);
		}
	}

	/// <summary>
	/// Path prefix inside a team room. The room is a CopyPoint_Captain clone under V_GuildCopy that
	/// takes the place of the CopyPoint team list.
	/// </summary>
	const string Room = "V_GuildCopy/CopyPoint_Captain(Clone)/";

	// The guild copy's chapters, then the first one's rooms; with a team, the room of its captain.
	static Session CopyRoom(bool team)
	{
		Session s = InGuild();
		s.Click("V_GuildMain/ModuleBtns[4]");
		s.Shows("V_GuildCopy/Grid/2/Name \"Yellow Turban Remnants\"");
		s.Click("V_GuildCopy/Grid/2/IconBtn");
		s.Shows("V_GuildCopy/CopyPoint(Clone)/Grid/0/TeamName \"Zhou Yu的队伍\"");
		if (team)
		{
			s.Click("V_GuildCopy/CopyPoint(Clone)/CreateTeamBtn");
			s.Shows(Room + "Grid/0/CaptainName \"Kongming\"");
		}
		return s;
	}

	[Fact]
	public void Guild_copy_with_the_last_chapter_reached_lists_the_chapters_and_fight_times()
	{
		using (Session s = InGuild())
		{
			// The chapter id in the copy answer is replaced before the chapters open, so the
			// screen reads the changed answer.
			s.Server.Answers["php/43-1"] = Data(s, "43-1", "\"teamcopy_id\": \"400103\">\"teamcopy_id\": \"400104\"");
			s.Click("V_GuildMain/ModuleBtns[4]");
			s.Shows("V_GuildCopy/LeftTimes \"2/3\"");
			Assert.Contains("V_GuildCopy/Grid/0/Name \"Hulao Pass\"", s.Screen);
		}
	}

	[Fact]
	public void Guild_copy_lists_chapters_drops_and_buys_fight_times()
	{
		using (Session s = CopyRoom(false))
		{
			Assert.Contains("V_GuildCopy/Grid/0/ConditionDesc \"[ffffff]开启条件：镜像副本等级达到3\"", s.Screen);
			Assert.Contains("V_GuildCopy/LeftTimes \"2/3\"", s.Screen);
			s.Click("V_GuildCopy/Grid/2/CheckDropBtn");
			s.Shows("RewardWindow(Clone)/Grid/icon/Name \"[00ff00]Stamina Potion\"");
			// With 2 of 3 fights left, buying is refused. The answer is changed to 0 left, and the
			// copy is reopened through ReturnBtn and ModuleBtns[4] so the new answer is fetched.
			// Buying one then gives 1/4, raising both the remaining and the total, and leaves 475
			// gold.
			s.Click("V_GuildCopy/AddFightTimesBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("当前剩余次数未用完，无法购买");
			s.Server.Answers["php/43-1"] = Data(s, "43-1", "\"remainfightnums\": \"2\">\"remainfightnums\": \"0\"");
			s.Click("V_GuildCopy/ReturnBtn");
			s.Click("V_GuildMain/ModuleBtns[4]");
			s.Shows("V_GuildCopy/LeftTimes \"0/3\"");
			s.Click("V_GuildCopy/AddFightTimesBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("V_GuildCopy/LeftTimes \"1/4\"");
			Assert.Contains("V_GuildCopy/Gold \"475\"", s.Screen);
		}
	}

	[Fact]
	public void Guild_copy_room_creates_a_team_which_its_captain_dissolves()
	{
		using (Session s = CopyRoom(true))
		{
			// Inside the own room, the team list is gone. The captain's return button asks to
			// dissolve the team, and Until waits for the room to close.
			Assert.DoesNotContain("CopyPoint(Clone)", s.Screen);
			s.Click(Room + "AutoSelectBtn");
			s.Click(Room + "ReturnBtn");
			Assert.Contains("TipsPanel(Clone)/Content \"确定要解散队伍吗？\"", s.Screen);
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Until(() => !s.Screen.Contains(Room), "the room closing");
			Assert.Contains("V_GuildCopy/Grid/2/Name", s.Screen);
		}
	}

	[Fact]
	public void Joining_a_team_makes_a_plain_member_who_cannot_set_auto_fight()
	{
		using (Session s = CopyRoom(false))
		{
			// Joining row 0's team puts the player at row 1 below that captain. The return label
			// turns into leaving the team, and setting auto fight is refused for a non-captain.
			s.Click("V_GuildCopy/CopyPoint(Clone)/Grid/0/JoinBtn");
			s.Shows(Room + "ReturnBtnLabel \"退出队伍\"");
			Assert.Contains(Room + "Grid/1/CaptainName \"Kongming\"", s.Screen);
			s.Click(Room + "AutoSelectBtn");
			s.Shows("只有队长可以勾选自动开战");
		}
	}

	[Fact]
	public void An_invitation_from_a_captain_joins_his_room()
	{
		using (Session s = new Session().LogIn())
		{
			// The invitation carries a team id. The invitation button becomes clickable, and
			// accepting opens that team's room with its captain at row 0.
			s.Server.Push("10001", "Socket_43_5", "{\"code\":0,\"content\":{\"team_copy_team_id\":\"601\"}}");
			s.Shows("V_PeopleInfo/GuildCopyInvacationBtn [click]");
			s.Click("V_PeopleInfo/GuildCopyInvacationBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows("CopyPoint_Captain(Clone)/Grid/0/CaptainName \"Zhou Yu\"");
		}
	}

	[Fact]
	public void Captain_invites_members_and_hires_players()
	{
		using (Session s = CopyRoom(true))
		{
			s.Click(Room + "InvitationBtn");
			s.Shows(Room + "InvitationItem(Clone)/Grid/0/PlayerName \"Lu Su\"");
			// An invited player leaves the invitation list at once. Refreshing the hire list and
			// hiring each need a confirmation, and the invited and hired players fill rows 1 and
			// 2.
			s.Click(Room + "InvitationItem(Clone)/Grid/0/InvitationBtn");
			Assert.DoesNotContain("InvitationItem(Clone)/Grid/0/PlayerName \"Lu Su\"", s.Screen);
			s.Click(Room + "InvitationItem(Clone)/ConfirmBtn");
			s.Until(() => !s.Screen.Contains("InvitationItem(Clone)"), "the invitation closing");
			s.Click(Room + "HireBtn");
			s.Shows(Room + "HireItem(Clone)/Grid/0/PlayerName \"Ma Chao\"");
			Assert.Contains(Room + "HireItem(Clone)/Grid/0/GuildName \"【Xiliang Riders】\"", s.Screen);
			s.Click(Room + "HireItem(Clone)/RefreshBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Shows(Room + "HireItem(Clone)/Grid/0/PlayerName \"Pang De\"");
			s.Click(Room + "HireItem(Clone)/Grid/0/HireBtn");
			s.Click("TipsPanel(Clone)/ConfirmBtn");
			s.Until(() => !s.Screen.Contains("HireItem(Clone)"), "the hire window closing");
			s.Shows(Room + "Grid/2/CaptainName \"Pang De\"");
			Assert.Contains(Room + "Grid/1/CaptainName \"Lu Su\"", s.Screen);
		}
	}

	[Fact]
	public void Captain_orders_the_fighters_of_his_team()
	{
		using (Session s = CopyRoom(true))
		{
			s.Click(Room + "InvitationBtn");
			s.Click(Room + "InvitationItem(Clone)/Grid/0/InvitationBtn");
			s.Shows(Room + "Grid/1/CaptainName \"Lu Su\"");
			s.Click(Room + "OrderBtn");
			// The sort rows are keyed by player ids. Dragging one onto the other gives the invited
			// member order 1 in place of 2, and confirming moves that member to row 0 of the room.
			s.Shows(Room + "FightSortPanel(Clone)/Grid/10006/SortValue \"2\"");
			Assert.Contains(Room + "FightSortPanel(Clone)/Grid/10001/PlayerName \"Kongming\"", s.Screen);
			s.Player.Drag(Room + "FightSortPanel(Clone)/Grid/10006", Room + "FightSortPanel(Clone)/Grid/10001");
			s.Shows(Room + "FightSortPanel(Clone)/Grid/10006/SortValue \"1\"");
			s.Click(Room + "FightSortPanel(Clone)/ConfirmBtn");
			s.Shows(Room + "Grid/0/CaptainName \"Lu Su\"");
			Assert.DoesNotContain("FightSortPanel", s.Screen);
		}
	}

	[Fact]
	public void Captain_fights_and_reads_the_report_of_each_round()
	{
		using (Session s = CopyRoom(true))
		{
			s.Click(Room + "Grid/0/FightBtn");
			// The report button becomes clickable once the fight ends. The report lists each round
			// with both sides' names and head sprites.
			s.Shows("V_GuildCopyFight/BattleInfoBtn [click]");
			s.Click("V_GuildCopyFight/BattleInfoBtn");
			s.Shows("V_GuildFightReport/Node/0/RoundNum \"第 1 场\"");
			Assert.Contains("V_GuildFightReport/Node/0/LeftName \"Kongming\"", s.Screen);
			Assert.Contains("V_GuildFightReport/Node/1/RightName \"Zhang Bao\"", s.Screen);
			Assert.Contains("V_GuildFightReport/Node/1/RightIconMc sprite=head_4", s.Screen);
			s.Click("V_GuildFightReport/CloseBtn");
			s.Until(() => !s.Screen.Contains("V_GuildFightReport"), "the report closing");
		}
	}

	[Fact]
	public void Sparring_with_a_member_fights_and_returns_to_the_hall()
	{
		using (Session s = InGuild())
		{
			s.Click("GuildBtnMenu(Clone)/MembersBtn");
			s.Shows("Lu Su");
			s.Click("V_GuildMember/Grid/2/JunwuBtn");
			// On another member's row, Btns[0] starts a sparring battle; on the user's own row, in
			// the plain-member test, the same button leaves the guild.
			s.Click("V_GuildMember/JunwuPop(Clone)/Btns[0]");
			s.Shows("V_Battle/EnemyContentMc/V_FightCard/NameLabel \"Lu Su\"");
			s.Shows("V_FriendPvPWin/Comfirm [click]");
			s.Click("V_FriendPvPWin/Comfirm");
			s.Shows("V_GuildMain/GuildName \"Red Cliff Lv.3\"");
		}
	}

	// The guild war's screen, reached from the hall; its first answer may be changed.
	static Session War(string change = null)
	{
		Session s = InGuild();
		// The change goes into the war's first answer before the war button is clicked, so the
		// screen opens on the changed data.
		if (change != null) s.Server.Answers["php/46-1"] = Data(s, "46-1", change);
		s.Click("V_GuildMain/GangFightBtn");
		s.Shows("V_GangFight/");
		return s;
	}

	[Fact]
	public void Guild_war_shows_the_boss_and_the_ranks_and_attacks_an_enemy()
	{
		using (Session s = War())
		{
			s.Shows("V_GangFight/MainPanelNode/V_GangFightItem/Name \"Zhou Yu\"");
			Assert.Contains("V_GangFight/BossName \"Wei Vanguard's boss\"", s.Screen);
			Assert.Contains("V_GangFight/HPValue \"64000 / 100000\"", s.Screen);
			Assert.Contains("V_GangFight/PlayerState \"Attacker : Kongming\"", s.Screen);
			// Tabs take their clicks on an eventTrigger child.
			s.Click("V_GangFight/MainPanelTabBtn[1]/eventTrigger");
			Assert.Contains("V_GangFight/MainPanelNode/V_GangFightItem/Name \"Cao Ren\"", s.Screen);
			s.Click("V_GangFight/HitBtn");
			s.Shows("V_GangFight/SEPanelNode/V_GangEnemyItem/PlayerName \"Cao Ren\"");
			s.Click("V_GangFight/SEPanelNode/V_GangEnemyItem/FightBtn");
			s.Shows("V_Battle/EnemyContentMc/V_FightCard/NameLabel \"Cao Ren\"");
			s.Shows("V_FriendPvPWin/Comfirm [click]");
			s.Click("V_FriendPvPWin/Comfirm");
			// The boss loses 1200, from 64000 to 62800. The beaten enemy leaves the list and the
			// next one takes its place.
			s.Shows("V_GangFight/HPValue \"62800 / 100000\"");
			Assert.Contains("V_GangFight/BossName \"Wei Vanguard's boss\"", s.Screen);
			Assert.Contains("V_GangFight/MyHitValue \"My damage: [ff0000]2400\"", s.Screen);
			Assert.Contains("V_GangFight/SEPanelNode/V_GangEnemyItem/PlayerName \"Xu Huang\"", s.Screen);
			Assert.DoesNotContain("V_GangEnemyItem/PlayerName \"Cao Ren\"", s.Screen);
		}
	}

	[Fact]
	public void Guild_war_logs_the_battles_revives_for_gold_and_quits()
	{
		// remainseconds 600 in place of 0 brings up the revive cost. Reviving leaves 496 gold, and
		// the log's second tab shows only the user's own hits.
		using (Session s = War("\"remainseconds\": \"0\">\"remainseconds\": \"600\""))
		{
			s.Shows("V_GangFight/CostGoldNum \"Cost: ");
			s.Click("V_GangFight/ReviveBtn");
			s.Shows("Revived.");
			Assert.Contains("V_GangFight/Gold \"496\"", s.Screen);
			s.Click("V_GangFight/BattleInfoBtn");
			Assert.Contains("Kongming hit Xu Huang for 1200 damage", s.Screen);
			s.Click("V_GangFight/BIPanelTabBtn[1]/eventTrigger");
			Assert.Contains("V_GangFight/BattleInfoText \"You hit Xu Huang for 1200 damage\"", s.Screen);
			s.Click("V_GangFight/CloseBtn");
			// Closing the war asks for confirmation before returning to the hall.
			s.Click("V_GangFight/QuitConfirmBtn");
			s.Shows("V_GuildMain/GuildName");
		}
	}

	[Fact]
	public void Guild_war_before_the_start_shows_the_countdown_and_closes_to_the_hall()
	{
		// Every quoted "inprogress" becomes "prepare", which gives the ready panel with the
		// opponent and a countdown matched up to its hours.
		using (Session s = War("\"inprogress\">\"prepare\""))
		{
			s.Shows("V_GangFight/ReadyDefName \"Opponent: Wei Vanguard\"");
			Assert.Contains("V_GangFight/ReadyWelcomeText \"Welcome, Guardian of the Realm!\"", s.Screen);
			Assert.Contains("V_GangFight/ReadyLeftTime \"00:", s.Screen);
			s.Click("V_GangFight/ReadyCloseBtn");
			s.Shows("V_GuildMain/GuildName");
		}
	}

	[Fact]
	public void Guild_war_after_the_end_shows_the_winner_and_hands_out_chests()
	{
		// With the war completed, the result and winner are shown first. After confirming, sharing
		// one chest takes the count from 2 to 1.
		using (Session s = War("\"inprogress\">\"completed\""))
		{
			s.Shows("V_GangFight/OverPanelTopNode/V_GangOverItem/Name \"Red Cliff\"");
			Assert.Contains("V_GangFight/ResultTitle \"Victory\"", s.Screen);
			Assert.Contains("V_GangFight/FinalWinner \"Red Cliff (leader Kongming) won the guild battle!\"", s.Screen);
			s.Click("V_GangFight/MyResultComfirmBtn");
			s.Shows("V_GangFight/RewardPanelNode/V_GangFightRewardItem/Name \"Zhou Yu\"");
			Assert.Contains("V_GangFight/BoxNum \"Chests: 2\"", s.Screen);
			s.Click("V_GangFight/RewardPanelNode/V_GangFightRewardItem/ShareBtn");
			s.Shows("V_GangFight/BoxNum \"Chests: 1\"");
			s.Shows("Chest handed out.");
		}
	}
}
