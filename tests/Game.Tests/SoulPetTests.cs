/*
 * Covers destiny, astrology, war-soul hunting and equipping, and the pet screens, mostly by
 * comparing copper, gold and counters before and after an action. Start rewrites the level and
 * copper in the login data so that screens locked to a level can be reached, and so that copper
 * can be set too low on purpose. Pets opens the pet main screen on Fire Qilin. T turns a language
 * code into its text so that assertions follow the game's text table. Some tests also override one
 * reply through Server.Answers to steer the next step.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 31-40: destiny, astrology, war-soul hunting, equip and upgrade, pet main, pet bag, pet list, pet detail and skill preview, pet skill lock.
public class SoulPetTests
{
	// Logs in with another level and copper (astrology opens at 20, war souls at 25).
	static Session Start(string level, string copper = "100000")
	{
		// Reads the login user data from the server's data directory and edits it before LogIn
		// uses it.
		Session s = new Session();
		string user = File.ReadAllText(Path.Combine(s.Server.DataDir, "php/11-1.json"));
		// A count of 1 in Regex.Replace changes only the first "level" and "copper" field in the
		// user JSON. Any later fields with the same key keep their values.
		user = new Regex("\"level\": \"\\d+\"").Replace(user, "\"level\": \"" + level + "\"", 1);
		s.Server.Answers["php/11-1"] = new Regex("\"copper\": \"\\d+\"").Replace(user, "\"copper\": \"" + copper + "\"", 1);
		return s.LogIn();
	}

	static Session Pets()
	{
		Session s = new Session().LogIn();
		s.Click("V_MainScene/PetBtn");
		s.Shows("V_PetMain/PetName \"Fire Qilin\"");
		return s;
	}

	static string T(Session s, int code) { return s.Core.getLanguageByCode(code); }

	[Fact]
	public void Destiny_lights_the_middle_star_and_moves_to_the_next()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/DestinyBtn");
			s.Shows("V_Destiny/DestinyMiddleName \"Taiyi II\"");
			Assert.Contains("V_Destiny/NeededCopper \"1500\"", s.Screen);
			// The reply for route 24-1 is set before the click, so the star moves to destiny 3
			// with this reply. The 1500 shown as needed is spent, leaving 18500 copper.
			s.Server.Answers["php/24-1"] = "{\"destiny_id\":\"3\",\"destinystars\":\"3\",\"buffdata\":[]}";
			s.Click("V_Destiny/DestinyMiddleClick");
			s.Shows("V_Destiny/DestinyMiddleName \"Taiyi III\"");
			Assert.Contains("V_Destiny/Attack \"+20\"", s.Screen);
			Assert.Contains("V_Destiny/Copper \"18500\"", s.Screen);
		}
	}

	[Fact]
	public void Destiny_needs_enough_stars_and_copper()
	{
		using (Session s = Start("12", "1000"))
		{
			// The first reply reports a single star, X1, and the light is refused with code 10101.
			// The override is then removed and the screen reopened, which shows X5. Copper is
			// 1000, below the 1500 needed, so the second light is refused with 10102.
			s.Server.Answers["php/24-1"] = "{\"destiny_id\":\"2\",\"destinystars\":\"1\",\"buffdata\":[]}";
			s.Click("V_MainScene/DestinyBtn");
			s.Shows("V_Destiny/FbStarNum \"X1\"");
			s.Click("V_Destiny/DestinyMiddleClick");
			s.Shows(T(s, 10101));
			s.Server.Answers.Remove("php/24-1");
			s.Click("V_Destiny/ReturnBtn");
			s.Click("V_MainScene/DestinyBtn");
			s.Shows("V_Destiny/FbStarNum \"X5\"");
			s.Click("V_Destiny/DestinyMiddleClick");
			s.Shows(T(s, 10102));
		}
	}

	[Fact]
	public void Astrology_lights_a_matching_star_soul_and_claims_the_reward()
	{
		using (Session s = Start("25"))
		{
			s.Click("V_MainScene/AstrologyBtn");
			s.Shows("V_Astrology/AstrologyNum \"Stars lit: 3/16\"");
			Assert.Contains("V_Astrology/reward_name[1] \"[00ff00]Stamina Potion\"", s.Screen);
			// Lighting star 0 raises the count from 3 to 4 and adds a Stamina Potion reward. After
			// the claim, goods 5001 in the bag must count 7.
			s.Click("V_Astrology/asterBtn[0]");
			s.Shows("V_Astrology/AstrologyNum \"Stars lit: 4/16\"");
			Assert.Contains("V_Astrology/asterMap[0] sprite=aster_8", s.Screen);
			Assert.Contains("ScrollView/Item(Clone)/Name \"[00ff00]Stamina Potion\"", s.Screen);
			s.Click("V_Astrology/acceptBtn");
			s.Click("V_Astrology/accept");
			s.Until(() => !s.Screen.Contains("Item(Clone)"), "the claimed reward");
			Assert.Equal(7, s.Core.BagDataInc.getGoodsById(5001).getCount());
		}
	}

	[Fact]
	public void Astrology_asks_before_wasting_a_star_soul_or_refreshing()
	{
		using (Session s = Start("25"))
		{
			s.Click("V_MainScene/AstrologyBtn");
			s.Shows("Stars lit: 3/16");
			// A star soul that does not match asks with code 10049 first, and the refresh button
			// asks with 10050. Confirming the refresh leaves 490 gold and changes the first star
			// map sprite.
			s.Click("V_Astrology/asterBtn[1]");
			Assert.Contains("V_Astrology/tankuang5label \"" + T(s, 10049) + "\"", s.Screen);
			s.Click("V_Astrology/FreshBtn");
			Assert.Contains("V_Astrology/tankuang5label \"" + T(s, 10050) + "\"", s.Screen);
			s.Click("V_Astrology/tankuang5certain");
			s.Shows("V_Astrology/Gold \"490\"");
			Assert.Contains("V_Astrology/asterMap[0] sprite=aster_5", s.Screen);
		}
	}

	[Fact]
	public void Astrology_and_war_souls_are_locked_below_their_level()
	{
		// The default login level is below both thresholds of 20 and 25, so both buttons show only
		// their unlock tips and neither screen is created.
		using (Session s = new Session().LogIn())
		{
			s.Click("V_MainScene/AstrologyBtn");
			s.Shows("Astrology unlocks at level 20.");
			s.Click("V_MainScene/FightSoulBtn");
			s.Shows("War souls unlock at level 25.");
			Assert.DoesNotContain("V_Astrology", s.Screen);
			Assert.DoesNotContain("V_HunterSoul", s.Screen);
		}
	}

	[Fact]
	public void Hunting_adds_a_war_soul_and_moves_to_the_next_hunter()
	{
		using (Session s = Start("25"))
		{
			// With 100000 copper, one hunt leaves 60000. It adds a Crane Soul in slot 3 and moves
			// from White Dragon to Azure Dragon, and the gain tip joins code 10152 with the soul's
			// name.
			s.Click("V_MainScene/FightSoulBtn");
			s.Shows("V_HunterSoul/HunterTypeName \"White Dragon\"");
			Assert.Contains("V_HunterSoul/FightSoulGrid/item0/name \"[ffffff]Tiger Soul\"", s.Screen);
			s.Click("V_HunterSoul/HunterSoulBtn");
			s.Shows("V_HunterSoul/FightSoulGrid/item3/name \"[00c8ff]Crane Soul\"");
			Assert.Contains("V_HunterSoul/HunterTypeName \"Azure Dragon\"", s.Screen);
			Assert.Contains("V_HunterSoul/Silver \"60000\"", s.Screen);
			Assert.Contains(T(s, 10152) + "\\n[00c8ff]Crane Soul[-]", s.Screen);
			s.Click("V_HunterSoul/FightSoulIntroduction");
			s.Click("V_FightSoulIntroduce/DragonTypes[4]");
			Assert.Contains("V_FightSoulIntroduce/DragonTypeNameShow \"Red Qilin\"", s.Screen);
			Assert.Contains("FightSoulListGrid/item1/name \"[ff6400]Dragon Soul\"", s.Screen);
		}
	}

	[Fact]
	public void Ten_dragon_calls_send_only_the_call_and_add_its_soul()
	{
		using (Session s = Start("25"))
		{
			s.Click("V_MainScene/FightSoulBtn");
			// The ten-call leaves copper at 100000 and adds only a Phoenix Soul, with no Crane
			// Soul. So only the call request is made, not a hunt.
			s.Click("V_HunterSoul/CallDragonBall");
			s.Click("V_HunterSoul/CallTenTimes");
			s.Shows("V_HunterSoul/FightSoulGrid/item3/name \"[ff00ff]Phoenix Soul\"");
			Assert.DoesNotContain("Crane Soul", s.Screen);
			Assert.Contains("V_HunterSoul/Silver \"100000\"", s.Screen);
		}
	}

	[Fact]
	public void Hunting_without_enough_copper_shows_the_tip()
	{
		// 20000 copper is too little for one hunt. Code 10153 appears and the hunter stays White
		// Dragon.
		using (Session s = Start("25", "20000"))
		{
			s.Click("V_MainScene/FightSoulBtn");
			s.Click("V_HunterSoul/HunterSoulBtn");
			s.Shows(T(s, 10153));
			Assert.Contains("V_HunterSoul/HunterTypeName \"White Dragon\"", s.Screen);
		}
	}

	[Fact]
	public void A_war_soul_from_the_list_is_equipped_on_the_hero()
	{
		using (Session s = Start("25"))
		{
			s.Click("V_MainScene/FightSoulBtn");
			s.Click("V_HunterSoul/EquipFightSoul");
			s.Shows("V_Squad/SoulOrEquip \"Soul\"");
			Assert.DoesNotContain("Souls[0]/SoulT/IconBtn", s.Screen);
			// Picking a soul from the list closes the list and raises base property 3 from 485.
			// Swapping it for the list's Attack+40 soul gives 525, which is 40 more. Goods 5102
			// must then report hero id 0.
			s.Click("V_Squad/FightSoulT/Souls[0]/IconBg");
			Assert.Contains("V_SoulList/SoulListGrid/item0/Des \"Defense+20\"", s.Screen);
			s.Click("V_SoulList/SoulListGrid/item0/Upgrade");
			s.Shows("V_Squad/FightSoulT/Souls[0]/SoulName \"[00ff00]Turtle Soul\"");
			Assert.Contains("V_Squad/BasePropertys[3] \"485\"", s.Screen);
			Assert.DoesNotContain("V_SoulList", s.Screen);
			s.Click("V_Squad/FightSoulT/Souls[0]/SoulT/IconBtn");
			Assert.Contains("V_SoulInfo/SoulTypeName \"Defense:[ff00ff] +20\"", s.Screen);
			// Opening the soul info from the equipped slot must not log an exception before the
			// change button is used.
			Assert.DoesNotContain(s.Logs, l => l.StartsWith("Exception"));
			s.Click("V_SoulInfo/EquipedSoulChange");
			s.Click("V_SoulList/SoulListGrid/item1/Upgrade");
			s.Shows("V_Squad/FightSoulT/Souls[0]/SoulName \"[ffffff]Tiger Soul\"");
			Assert.Contains("V_Squad/BasePropertys[3] \"525\"", s.Screen); // the list's Attack+40
			Assert.Equal(0, s.Core.BagDataInc.getGoodsById(5102).getHeroId());
		}
	}

	[Fact]
	public void Upgrading_a_war_soul_absorbs_the_chosen_souls()
	{
		using (Session s = Start("25"))
		{
			s.Click("V_MainScene/FightSoulBtn");
			s.Click("V_HunterSoul/FightSoulGrid/item0/PicClick");
			Assert.Contains("V_SoulInfo/SoulLevel \"2/15\"", s.Screen);
			s.Click("V_SoulInfo/UpgradeBtn");
			s.Shows("V_UpgradeFightSoul/ExpPercent \"60/270\"");
			// Confirming with no soul chosen is refused with code 10165. Choosing item 1 adds 50
			// exp, and confirming again levels the soul to 3 and consumes the chosen soul.
			s.Click("V_UpgradeFightSoul/SelectSureM");
			s.Shows(T(s, 10165));
			s.Click("V_UpgradeFightSoul/SoulListGrid/item1/PicClick");
			Assert.Contains("V_UpgradeFightSoul/ExpAddValue \"+50\"", s.Screen);
			s.Click("V_UpgradeFightSoul/SelectSureM");
			s.Shows("V_UpgradeFightSoul/SoulLevel \"Lv.3\"");
			Assert.Contains("V_UpgradeFightSoul/SoulValue \"Attack: 45\"", s.Screen);
			Assert.DoesNotContain("Soul Crystal", s.Screen);
		}
	}

	[Fact]
	public void Pet_main_shows_the_pet_feeds_it_and_trains_a_skill()
	{
		using (Session s = Pets())
		{
			// Feeding with food item 0 lowers its count to 4. Learning then raises Scale Guard to
			// skill level 2.
			Assert.Contains("V_PetMain/PetExpPercentText \"120/1800\"", s.Screen);
			Assert.Contains("V_PetMain/SkillListGrid/skill1/SkillName \"Flame Claw\"", s.Screen);
			s.Click("V_PetMain/FeedBtn");
			s.Click("V_PetMain/FoodsGrid/item0/IconBtn");
			s.Shows("V_PetMain/FoodsGrid/item0/Nums \"4\"");
			s.Click("V_PetMain/LearnExecuteBtn");
			s.Shows("Scale Guard reached skill level 2!");
		}
	}

	[Fact]
	public void Pet_slot_opens_for_gold_and_eating_needs_a_chosen_pet()
	{
		using (Session s = Pets())
		{
			// Opening slot 1 asks with code 10368, and confirming leaves 400 coin. Eating with no
			// pet chosen is refused with code 10374.
			s.Click("V_PetMain/Unlocks[1]");
			Assert.Contains("TipsPanelT(Clone)/Content \"" + T(s, 10368) + "\"", s.Screen);
			s.Click("TipsPanelT(Clone)/ConfirmBtn");
			s.Shows("V_PetMain/Coin \"400\"");
			s.Click("V_PetMain/EatBtn");
			s.Click("V_PetMain/EatExecuteBtn");
			s.Shows(T(s, 10374));
		}
	}

	[Fact]
	public void Pet_bag_lists_the_pets_and_hatches_a_full_fragment()
	{
		using (Session s = Pets())
		{
			s.Click("V_PetMain/PetBagBtn");
			s.Shows("V_PetBag/BagContent \"2/20\"");
			Assert.Contains("V_PetBag/PetListGrid/item1/PetName \"Ice Turtle\"", s.Screen);
			Assert.Contains("V_PetBag/PatchListGrid/item0/PatchNum \"[008000]10[ff0000]/10\"", s.Screen);
			// The fragment counts 10 of 10, so it can be combined. It hatches Ice Turtle and
			// disappears from the fragment list.
			s.Click("V_PetBag/PatchListGrid/item0/CombineBtn");
			s.Shows("You got Ice Turtle !");
			Assert.DoesNotContain("PatchListGrid/item0", s.Screen);
			s.Click("V_PetBag/ReturnBtn");
			s.Shows("V_PetMain/PetName \"Fire Qilin\"");
		}
	}

	[Fact]
	public void Pet_list_puts_another_pet_in_the_slot()
	{
		using (Session s = Pets())
		{
			s.Click("V_PetMain/AddPets[0]");
			Assert.Contains("V_PetList/PetListGrid/item0/PetName \"Ice Turtle\"", s.Screen);
			// Route 26-1 is set before the select so that the reloaded pet list puts Ice Turtle
			// (pet_id 2) in the slot. The main screen shows it and the list closes.
			s.Server.Answers["php/26-1"] = "{\"petinfo\":{\"maxpet\":\"2\"},\"petlist\":[{\"id\":\"302\",\"pet_id\":\"2\",\"position\":\"0\",\"battle\":\"0\",\"forwardlevel\":\"1\",\"forwardexp\":\"0\","
				+ "\"skillpoint\":\"2\",\"skillpoints\":\"2\",\"strength\":\"600\",\"skilldata\":\"2|1|0\",\"buff\":{\"buff\":{\"4\":\"40\"},\"bufflist\":[{\"petskill_id\":\"2\",\"buff\":[\"40\"]}]}}]}";
			s.Click("V_PetList/PetListGrid/item0/SelectBtn");
			s.Shows("V_PetMain/PetName \"Ice Turtle\"");
			Assert.DoesNotContain("V_PetList", s.Screen);
		}
	}

	[Fact]
	public void Pet_detail_shows_skills_talents_and_the_skill_preview()
	{
		using (Session s = Pets())
		{
			// AddPets[8] opens the detail of the current pet. Unloading it shows code 10360 and
			// closes the detail screen.
			s.Click("V_PetMain/AddPets[8]");
			Assert.Contains("V_PetDetailInfo/SkillGrid2/skill1/SkillName \"Flame Claw\"", s.Screen);
			Assert.Contains("V_PetDetailInfo/TwoWord[0] \"Blazing Spirit\"", s.Screen);
			s.Click("V_PetDetailInfo/SkillPreviewBtn");
			Assert.Contains("V_PetSkillPreview/SkillGrid/item1/SkillName \"Scale Guard\"", s.Screen);
			s.Click("V_PetSkillPreview/CloseBtn");
			s.Click("V_PetDetailInfo/UnloadBtn");
			s.Shows(T(s, 10360));
			Assert.DoesNotContain("V_PetDetailInfo", s.Screen);
		}
	}

	[Fact]
	public void Pet_skill_lock_locks_an_unlocked_skill()
	{
		using (Session s = Pets())
		{
			// The skill starts unlocked, so the panel offers code 10378. Locking it shows code
			// 10377, leaves 19000 copper and closes the panel.
			s.Click("V_PetMain/SkillListGrid/skill1/PicClick");
			Assert.Contains("V_PetSkillLock/LockOrUnlock \"" + T(s, 10378) + "\"", s.Screen);
			s.Click("V_PetSkillLock/LockBtn");
			s.Shows(T(s, 10377));
			Assert.Contains("V_PetMain/Copper \"19000\"", s.Screen);
			Assert.DoesNotContain("V_PetSkillLock", s.Screen);
		}
	}
}
