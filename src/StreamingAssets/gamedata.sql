-- Game data (sg_* tables): ConnDB runs this script once, in one transaction, to make the local database.
-- Language strings: MainCore.getLanguageByCode, Config.json (10331, 10485), HeroUtil.getGoodTypeLabelByType (12000 + type*10 + category)
CREATE TABLE sg_code(code INTEGER PRIMARY KEY, content TEXT);
-- Feature switches (id = SystemType): SceneConfig.checkSystemOpen/checkNewSystem, M_NewSystem
CREATE TABLE sg_switch(id INTEGER PRIMARY KEY, name TEXT, needlevel INTEGER, unlockneed TEXT, show INTEGER, intro TEXT, image TEXT);
-- Guide steps (mainid = SystemType, a chain runs from the first row of a mainid to endtag 2): SceneConfig.checkGuide/setGuideList, M_Guide
CREATE TABLE sg_guide(id INTEGER PRIMARY KEY, mainid INTEGER, endtag INTEGER, nextNodeShow INTEGER, msg TEXT, npcdir TEXT, bgclick INTEGER, showbg INTEGER, holedir TEXT, centerpointX INTEGER, centerpointY INTEGER, holewidth INTEGER, holeheight INTEGER, skip INTEGER);
-- Random role names (id surname/male_name/female_name, value a JSON array): M_CreatRole
CREATE TABLE sg_createrolestring(id TEXT PRIMARY KEY, value TEXT);
-- Scrolling tips: M_SystemNotice
CREATE TABLE sg_gametips(tips TEXT);
-- Level tables, lvN = amount for level N (2 player exp, 100+type hero exp, strength fees, pet/star/guild levels): M_PeopleInfo.getLevelData, HeroUtil, M_EquipStrength, M_TreasureStrength, M_PetMain, M_FamousGeneral, M_GuildMain, M_UpgradeFightSoul
CREATE TABLE sg_levelup(id INTEGER PRIMARY KEY, lv1 INTEGER,lv2 INTEGER,lv3 INTEGER,lv4 INTEGER,lv5 INTEGER,lv6 INTEGER,lv7 INTEGER,lv8 INTEGER,lv9 INTEGER,lv10 INTEGER,lv11 INTEGER,lv12 INTEGER,lv13 INTEGER,lv14 INTEGER,lv15 INTEGER,lv16 INTEGER,lv17 INTEGER,lv18 INTEGER,lv19 INTEGER,lv20 INTEGER,lv21 INTEGER,lv22 INTEGER,lv23 INTEGER,lv24 INTEGER,lv25 INTEGER,lv26 INTEGER,lv27 INTEGER,lv28 INTEGER,lv29 INTEGER,lv30 INTEGER,lv31 INTEGER,lv32 INTEGER,lv33 INTEGER,lv34 INTEGER,lv35 INTEGER,lv36 INTEGER,lv37 INTEGER,lv38 INTEGER,lv39 INTEGER,lv40 INTEGER,lv41 INTEGER,lv42 INTEGER,lv43 INTEGER,lv44 INTEGER,lv45 INTEGER,lv46 INTEGER,lv47 INTEGER,lv48 INTEGER,lv49 INTEGER,lv50 INTEGER,lv51 INTEGER,lv52 INTEGER,lv53 INTEGER,lv54 INTEGER,lv55 INTEGER,lv56 INTEGER,lv57 INTEGER,lv58 INTEGER,lv59 INTEGER,lv60 INTEGER,lv61 INTEGER,lv62 INTEGER,lv63 INTEGER,lv64 INTEGER,lv65 INTEGER,lv66 INTEGER,lv67 INTEGER,lv68 INTEGER,lv69 INTEGER,lv70 INTEGER,lv71 INTEGER,lv72 INTEGER,lv73 INTEGER,lv74 INTEGER,lv75 INTEGER,lv76 INTEGER,lv77 INTEGER,lv78 INTEGER,lv79 INTEGER,lv80 INTEGER,lv81 INTEGER,lv82 INTEGER,lv83 INTEGER,lv84 INTEGER,lv85 INTEGER,lv86 INTEGER,lv87 INTEGER,lv88 INTEGER,lv89 INTEGER,lv90 INTEGER,lv91 INTEGER,lv92 INTEGER,lv93 INTEGER,lv94 INTEGER,lv95 INTEGER,lv96 INTEGER,lv97 INTEGER,lv98 INTEGER,lv99 INTEGER,lv100 INTEGER,lv101 INTEGER,lv102 INTEGER,lv103 INTEGER,lv104 INTEGER,lv105 INTEGER,lv106 INTEGER,lv107 INTEGER,lv108 INTEGER,lv109 INTEGER,lv110 INTEGER,lv111 INTEGER,lv112 INTEGER,lv113 INTEGER,lv114 INTEGER,lv115 INTEGER,lv116 INTEGER,lv117 INTEGER,lv118 INTEGER,lv119 INTEGER,lv120 INTEGER,lv121 INTEGER,lv122 INTEGER,lv123 INTEGER,lv124 INTEGER,lv125 INTEGER,lv126 INTEGER,lv127 INTEGER,lv128 INTEGER,lv129 INTEGER,lv130 INTEGER,lv131 INTEGER,lv132 INTEGER,lv133 INTEGER,lv134 INTEGER,lv135 INTEGER,lv136 INTEGER,lv137 INTEGER,lv138 INTEGER,lv139 INTEGER,lv140 INTEGER,lv141 INTEGER,lv142 INTEGER,lv143 INTEGER,lv144 INTEGER,lv145 INTEGER,lv146 INTEGER,lv147 INTEGER,lv148 INTEGER,lv149 INTEGER,lv150 INTEGER,lv151 INTEGER,lv152 INTEGER,lv153 INTEGER,lv154 INTEGER,lv155 INTEGER,lv156 INTEGER,lv157 INTEGER,lv158 INTEGER,lv159 INTEGER,lv160 INTEGER,lv161 INTEGER,lv162 INTEGER,lv163 INTEGER,lv164 INTEGER,lv165 INTEGER,lv166 INTEGER,lv167 INTEGER,lv168 INTEGER,lv169 INTEGER,lv170 INTEGER,lv171 INTEGER,lv172 INTEGER,lv173 INTEGER,lv174 INTEGER,lv175 INTEGER,lv176 INTEGER,lv177 INTEGER,lv178 INTEGER,lv179 INTEGER,lv180 INTEGER,lv181 INTEGER,lv182 INTEGER,lv183 INTEGER,lv184 INTEGER,lv185 INTEGER,lv186 INTEGER,lv187 INTEGER,lv188 INTEGER,lv189 INTEGER,lv190 INTEGER,lv191 INTEGER,lv192 INTEGER,lv193 INTEGER,lv194 INTEGER,lv195 INTEGER,lv196 INTEGER,lv197 INTEGER,lv198 INTEGER,lv199 INTEGER,lv200 INTEGER);
-- Heroes: Hero, HeroServiceDao, HeroUtil, HeroCombine, StringUtil.getRewardInfo, RewardData, M_FamousGeneral, M_ShopPreview, M_Atlas, PK/arena head pictures
CREATE TABLE sg_hero(id INTEGER PRIMARY KEY, name TEXT, type INTEGER, nation INTEGER, gender INTEGER, stars INTEGER, color INTEGER, quality INTEGER, heromark INTEGER, intro TEXT, headpic TEXT, quanjiangpic TEXT, quanjiangpic2 TEXT, zhanjiangpic TEXT, command INTEGER, force INTEGER, wisdom INTEGER, healthfactor1 INTEGER, healthfactor2 INTEGER, attackbase INTEGER, physicaldefensebase INTEGER, physicaldefensegrow INTEGER, magicaldefensebase INTEGER, magicaldefensegrow INTEGER, normal_skill_id INTEGER, angry_skill_id INTEGER, talentstep TEXT, profit_ids TEXT, heroprofit INTEGER, forwardstep TEXT, heroevolution TEXT, next_hero_id INTEGER, sellcopper INTEGER, sellexp INTEGER);
-- Hero skills: HeroServiceDao.getHeroInfoByBackId, Skill
CREATE TABLE sg_skill(id INTEGER PRIMARY KEY, name TEXT, intro TEXT);
-- Hero talents (sg_hero.talentstep "type|level|talent_id"): HeroServiceDao
CREATE TABLE sg_talent(id INTEGER PRIMARY KEY, name TEXT, intro TEXT);
-- Bonds (condition "1|heroprofit" or "2|item_id", abilitydata "type|percent"): HeroServiceDao, HeroUtil, M_EquipInfo, TreasureJibanItem
CREATE TABLE sg_profit(id INTEGER PRIMARY KEY, name TEXT, intro TEXT, condition TEXT, abilitydata TEXT);
-- Hero advance steps (sg_hero.forwardstep "level|id", C = hero level needed): HeroCombine, HeroServiceDao.getHeroForwardData
CREATE TABLE sg_hero_forward(id INTEGER PRIMARY KEY, C INTEGER, copper INTEGER, items TEXT, card TEXT);
-- Famous generals (id = hero id): M_FamousGeneral, M_GeneralPic
CREATE TABLE sg_star(id INTEGER PRIMARY KEY, icon TEXT, levelup_id INTEGER, abilitystep TEXT);
-- Famous general cost ratios per star level (id = sg_star.levelup_id): M_FamousGeneral
CREATE TABLE sg_star_ratio(id INTEGER PRIMARY KEY, lv1 INTEGER,lv2 INTEGER,lv3 INTEGER,lv4 INTEGER,lv5 INTEGER,lv6 INTEGER,lv7 INTEGER,lv8 INTEGER,lv9 INTEGER,lv10 INTEGER);
-- Famous general achievements: M_GeneralAchi, M_StarAchiItem
CREATE TABLE sg_star_achievement(id INTEGER PRIMARY KEY, name TEXT, needstarlevel INTEGER);
-- Recruit preview hero lists (3 rows, one per tab): M_ShopPreview
CREATE TABLE sg_hero_view(id INTEGER PRIMARY KEY, drop_hero_ids TEXT);
-- Atlas pages (B = id list): M_Atlas
CREATE TABLE sg_show(A INTEGER PRIMARY KEY, B TEXT);
-- Items, equipment, treasures, fragments, souls, fashions: Goods, BagData, StringUtil, RewardData, M_CommonIcon, shops, M_Treasure, M_Atlas
CREATE TABLE sg_item(id INTEGER PRIMARY KEY, name TEXT, type INTEGER, category INTEGER, stars INTEGER, color INTEGER, quality INTEGER, icon1 TEXT, icon2 TEXT, intro TEXT, abilitydata TEXT, suit_id INTEGER, wash_id INTEGER, strength_fee_id INTEGER, levelup_id INTEGER, combine_id INTEGER, combineneeds INTEGER, consume_id INTEGER, rewarddata TEXT, drop_point_ids TEXT, sellcopper INTEGER, sellexp INTEGER);
-- Equipment suits: HeroServiceDao.getSuitEquipProperty
CREATE TABLE sg_suit(id INTEGER PRIMARY KEY, name TEXT, item_ids TEXT, abilitydata2 TEXT, abilitydata3 TEXT, abilitydata4 TEXT);
-- Treasures (id = item id): BagData.HasRefine, HeroUtil, M_EquipInfo, M_TreasurePlate
CREATE TABLE sg_treasure(id INTEGER PRIMARY KEY, combine_ids TEXT, unlockabilitydata TEXT, refine INTEGER, refineabilitydata TEXT, profitdata TEXT, refinecopper TEXT, refineconsume TEXT);
-- Equipment refinement limits (id digits 2-3 = sg_item.wash_id): M_EquipWash
CREATE TABLE sg_equipwash(id INTEGER PRIMARY KEY, MinLevel INTEGER, MaxLevel INTEGER, HPLimit INTEGER, DefLimit INTEGER, MagDefLimit INTEGER, AtkLimit INTEGER, FinDMGLimit INTEGER, FinReDMGLimit INTEGER);
-- Fashions (pictures and names "1|male,0|female"): BagData, FashionData, HeroIconUtil, HeroUtil.getDressAdds
CREATE TABLE sg_dress(id INTEGER PRIMARY KEY, name TEXT, show INTEGER, stars INTEGER, icon1 TEXT, headpic TEXT, quanjiangpic TEXT, zhanjiangpic TEXT, attr TEXT, growattr TEXT, strengthlimit INTEGER, costcopper INTEGER, costessence INTEGER, essence_id INTEGER);
-- Pets: M_PetMain, M_PetItem, M_PetIcon, M_PetDetailInfo, M_PetSkillPreview, RewardData, StringUtil, M_Astrology
CREATE TABLE sg_pet(id INTEGER PRIMARY KEY, name TEXT, stars INTEGER, color INTEGER, quality INTEGER, icon1 TEXT, icon2 TEXT, levelup_id INTEGER, maxskillnums INTEGER, maxskilllevel INTEGER, normalskill TEXT, specialskill TEXT, talentskill TEXT);
-- Pet skills: M_PetMain, M_PetSkillItem, M_PetSkillLock, M_PetDetailInfo
CREATE TABLE sg_pet_skill(id INTEGER PRIMARY KEY, name TEXT, intro TEXT, icon TEXT, quality INTEGER, abilitydata TEXT, buildnums TEXT, buildtimes TEXT);
-- Attribute names (A = attribute type, B = name): M_PetMain, M_PetSkillItem, M_UpgradeFightSoul, M_SoulInfo, M_SoulItem
CREATE TABLE sg_affix(A INTEGER PRIMARY KEY, B TEXT);
-- Soul hunt kinds: M_FightSoulIntroduce
CREATE TABLE sg_huntsoul(id INTEGER PRIMARY KEY, name TEXT, intro TEXT, item_ids TEXT);
-- Copy chapters: M_Duplicate, M_EquipBag, M_PointDrop, M_PointDropItem, M_GuildCopyItem, M_RankingItem
CREATE TABLE sg_copy(id INTEGER PRIMARY KEY, prev_copy_id INTEGER, weigh INTEGER, name TEXT, stars INTEGER, boxstars TEXT, box1 TEXT, box2 TEXT, box3 TEXT, image TEXT, icon TEXT, copybg TEXT, enterstory INTEGER);
-- Copy points (0-2 = difficulty): M_CopyPoint, M_Point, M_PointDifficult, M_ElitePoint, M_PointDrop, M_FightWin, BattleStoryDecode, M_GuildFightReport
CREATE TABLE sg_point(id INTEGER PRIMARY KEY, copy_id INTEGER, name TEXT, headicon TEXT, maxfight INTEGER, physical0 INTEGER, copper0 INTEGER, copper1 INTEGER, copper2 INTEGER, soul0 INTEGER, soul1 INTEGER, soul2 INTEGER, winstar0 INTEGER, winstar1 INTEGER, winstar2 INTEGER, dropinfo TEXT, story_army_ids TEXT, army_ids0 TEXT);
-- Elite copies: M_Duplicate
CREATE TABLE sg_elitecopy(id INTEGER PRIMARY KEY, prev_elitecopy_id INTEGER, need_copy_id INTEGER, weigh INTEGER, name TEXT, image TEXT, icon TEXT, point_id INTEGER);
-- Activity copies: M_Duplicate, M_FightWin, M_FightLose
CREATE TABLE sg_activitycopy(id INTEGER PRIMARY KEY, weigh INTEGER, name TEXT, intro TEXT, image TEXT);
-- Enemy armies and their stories: BattleStoryDecode, TrialMysteryItem, M_GuildFightReport
CREATE TABLE sg_army(id INTEGER PRIMARY KEY, name TEXT, pointid INTEGER, start_story_id TEXT, end_story_id TEXT, win_story_id TEXT);
-- Story dialogue lines (id "t" + 4 digits, consecutive until type2 1 or 6): BattleStoryDecode
CREATE TABLE sg_talk(id TEXT PRIMARY KEY, mainid INTEGER, type2 INTEGER, dir INTEGER, leftHeaderId INTEGER, rightHeaderId INTEGER, talkName TEXT, msg TEXT);
-- Dialogue portraits (A = header id): BattleStoryDecode
CREATE TABLE sg_npcheader(A INTEGER PRIMARY KEY, image TEXT);
-- Trial tower floors: M_TrialTower, TrialTowerPoint
CREATE TABLE sg_tower(id INTEGER PRIMARY KEY, name TEXT, icon TEXT, box INTEGER, passcondition TEXT, copper INTEGER, herosoul INTEGER, drop_item_ids TEXT);
-- Guild copies: M_GuildCopy, M_GuildCopyItem, M_GuildCopyPoint
CREATE TABLE sg_teamcopy(id INTEGER PRIMARY KEY, next_teamcopy_id INTEGER, need_copy_id INTEGER, needlevel INTEGER, name TEXT, image TEXT, icon TEXT, minplayer INTEGER, coins INTEGER, dropinfo TEXT);
-- VIP levels (id = vip level): C_VipLevelDes, M_Recharge, M_GuideRecharge, M_Duplicate, M_TrialTower
CREATE TABLE sg_vip(id INTEGER PRIMARY KEY, golds INTEGER, intro TEXT, G TEXT, elitecopys TEXT, activitycopys TEXT, towerbuymysteries INTEGER);
-- Destiny stars: M_Destiny
CREATE TABLE sg_destiny(id INTEGER PRIMARY KEY, prev_destiny_id INTEGER, next_destiny_id INTEGER, name TEXT, stars INTEGER, copper INTEGER, abilitydata TEXT);
-- Astrology stars: M_Astrology
CREATE TABLE sg_aster(id INTEGER PRIMARY KEY, icon TEXT);
-- Mineral airships (info: comma list, 5th = helpers): M_Mineral, M_DragonItem, M_DragonInfo
CREATE TABLE sg_flying(id INTEGER PRIMARY KEY, name TEXT, quality INTEGER, info TEXT);
-- Daily tasks: M_TaskItem (new_file_1)
CREATE TABLE sg_dailytask(id INTEGER PRIMARY KEY, name TEXT, intro TEXT, icon TEXT, score INTEGER, complete INTEGER);
-- Daily task score boxes: M_Task
CREATE TABLE sg_dailyscore(id INTEGER PRIMARY KEY, dailyscorerewards TEXT);
INSERT INTO sg_code VALUES
(0,'Victory'),
(1,'Defeat'),
(1010,'Not enough gold.'),
(1011,'Not enough copper.'),
(1017,'Not available in this version.'),
(1019,'Soul EXP'),
(1022,'Upgrade material for war souls.'),
(1028,'No room: a slot of this kind is already taken.'),
(1087,'Recharge {1} more gold to reach VIP {0}'),
(1088,'Draw{0}again'),
(1089,'Challenges left: {0}'),
(1241,'Your VIP level is too low.'),
(1351,'Already refined to the highest level.'),
(1744,'Camp battle is not open yet.'),
(1822,'Hero level too low to advance.'),
(2683,'A new skill slot is open.'),
(2684,'A new skill is active.'),
(2685,'{0} reached skill level {1}!'),
(3803,'Not enough gold.'),
(4101,'The camp battle has not started yet.'),
(4102,'You have used up your camp battle points.'),
(10001,'Clear first: '),
(10002,'Tries left: '),
(10003,'Sweep x$X$'),
(10006,'Can buy $X$ more today'),
(10007,'Bought'),
(10008,'Heroes from the normal recruit:'),
(10009,'Heroes from the premium recruit:'),
(10010,'Heroes from the ten-draw recruit:'),
(10011,' until free'),
(10012,'Day $X$ reward'),
(10013,'Login day $X$ reward'),
(10014,'Copper'),
(10015,'Gold'),
(10016,'Level $X$ reward'),
(10017,'Hero Soul'),
(10018,'Soul Jade'),
(10019,'Your equipment bag is full.'),
(10020,'Your item bag is full.'),
(10021,'Your treasure bag is full.'),
(10022,'Your hero bag is full.'),
(10023,'Sweep reward: '),
(10024,'This feature is not open yet.'),
(10025,'Unknown code '),
(10026,'You have been disconnected.'),
(10027,'Network error, please try again.'),
(10028,'Please log in again.'),
(10029,'Wrong signature.'),
(10030,'The server refused the request.'),
(10031,'Please enter a nickname.'),
(10032,'That nickname is already taken.'),
(10033,'Points gained: '),
(10034,'Equipped by '),
(10035,'No talents.'),
(10036,'2-piece bonus'),
(10037,'3-piece bonus'),
(10038,'4-piece bonus'),
(10039,'Unlocks at advance +$X$'),
(10040,'Unlocks at level $X$'),
(10041,'Prestige'),
(10042,'Unlocks at level 55.'),
(10043,'Stamina restored.'),
(10044,'You received $N$ x$X$.'),
(10045,'Exchanges left today: $X$'),
(10046,'Exchanges left: $X$'),
(10047,'Requires level $X$.'),
(10048,'Owned: $X$'),
(10049,'This star soul lights no constellation. Use it anyway?'),
(10050,'A star soul can still light a constellation. Refresh anyway?'),
(10051,'Stars: '),
(10052,'Free refreshes: '),
(10053,'Stars lit: '),
(10054,'Rewards left: '),
(10055,'Stamina'),
(10056,'Endurance'),
(10057,'Items'),
(10058,'Treasures'),
(10059,'Notice'),
(10060,'Expand the bag by 5 slots for '),
(10061,'Bag expanded.'),
(10062,'Gained '),
(10063,'This item cannot be used here.'),
(10064,'You need '),
(10065,'Refined successfully.'),
(10066,'This treasure cannot be refined.'),
(10067,'No treasure can be added.'),
(10068,'Add treasures to feed first.'),
(10069,' times'),
(10070,'Use up to '),
(10071,'This feature is not open yet.'),
(10072,'Revived.'),
(10073,'Next boss: '),
(10074,' appears at '),
(10075,'20:00'),
(10079,'Auto battle unlocks at VIP 5.'),
(10080,'Auto battle stopped.'),
(10081,'Stop Auto'),
(10082,'Wait until you revive.'),
(10083,'Auto Battle'),
(10084,'Rank $X$'),
(10086,'Chat unlocks at level 10.'),
(10087,'GM'),
(10088,'No reply yet.'),
(10089,'Hello, let''s be friends!'),
(10090,'Friend request sent.'),
(10091,'Added to the blacklist.'),
(10092,'Message cannot be empty.'),
(10093,'Message'),
(10094,'Message sent.'),
(10095,'Cooldown: '),
(10096,'Abyss'),
(10097,'Expert'),
(10098,'Normal'),
(10099,'Buy one more try for'),
(10100,'gold?'),
(10101,'Not enough stars.'),
(10102,'Not enough copper.'),
(10103,'Stars needed: '),
(10104,'None'),
(10105,'HP'),
(10106,'Defense'),
(10107,'Magic Defense'),
(10108,'Command'),
(10109,'Force'),
(10110,'Wisdom'),
(10111,'Attack'),
(10112,'You still have tries left.'),
(10113,'Buy more $X$ tries for $Y$ gold?'),
(10114,'Bought today: $X$'),
(10116,'Buys a day at your VIP level: $X$'),
(10117,'Tries reset.'),
(10118,'You still have tries left.'),
(10119,'gold'),
(10120,'Reset for $Y$ $X$?'),
(10121,'Resets today: $X$'),
(10123,'Tries left: $X$'),
(10126,'Tip: upgrade your heroes to win more.'),
(10127,'Tip: strengthen equipment in the bag.'),
(10128,'Tip: heroes of the same faction share bonds.'),
(10129,'Tip: elite copies drop hero fragments.'),
(10130,'Tip: sign in daily for rewards.'),
(10131,'Tip: join a guild to make friends.'),
(10132,'Tip: pets help you in battle.'),
(10133,'Tip: the arena gives prestige.'),
(10134,'Tip: treasures boost your heroes.'),
(10135,'Tip: clear copies with 3 stars for boxes.'),
(10136,'Equipment'),
(10137,'Fragments'),
(10138,'Fashion'),
(10139,'Expand the bag by 5 slots for '),
(10140,'Bag expanded.'),
(10141,'Only equipment of 4 stars or more can be washed.'),
(10142,'Owned: '),
(10143,'Strength'),
(10144,'Sold for '),
(10146,'Washed. Keep the new values?'),
(10147,'White Dragon'),
(10148,'Azure Dragon'),
(10149,'Sky Wolf'),
(10150,'Purple Phoenix'),
(10151,'Red Qilin'),
(10152,'You hunted:'),
(10153,'Not enough copper.'),
(10154,'The soul bag is full.'),
(10156,'The dragon can only be called for the first three hunters.'),
(10157,'The soul bag is full.'),
(10158,'The soul bag is full.'),
(10159,'Requires VIP 5 or level 70.'),
(10160,'The soul bag is full.'),
(10161,'EXP'),
(10165,'Choose a soul to absorb.'),
(10167,'Stamina sent.'),
(10168,'More'),
(10169,'Add'),
(10170,'Remove'),
(10171,'Today'),
(10172,'Yesterday'),
(10173,'2 days ago'),
(10174,'3 days ago'),
(10175,'Offline'),
(10176,'Online'),
(10177,'Let''s be friends!'),
(10178,'Message cannot be empty.'),
(10179,'Do not reply'),
(10180,'Friend request sent.'),
(10181,'Friend removed.'),
(10182,'Added to the blacklist.'),
(10183,'Removed from the blacklist.'),
(10184,'No recommended players now.'),
(10185,'Stamina claimed.'),
(10186,'Message sent.'),
(10187,'Heroes'),
(10188,'Hero Souls'),
(10189,'Expand the hero bag by 5 slots for '),
(10190,'Already at the highest advance.'),
(10191,'Only 4-star heroes can advance.'),
(10192,'Choose heroes to sell.'),
(10193,'Sell '),
(10194,' heroes'),
(10195,' for '),
(10196,'Sold for '),
(10197,'Bought'),
(10198,'Buy the growth plan for {0} gold?'),
(10199,'Level '),
(10202,'Claimed'),
(10203,'Spar'),
(10204,'Add Friend'),
(10205,'Chat'),
(10206,'Impeach'),
(10207,' Kick out'),
(10208,'Promote'),
(10209,'Transfer Leader'),
(10210,'Demote'),
(10211,'Leave Guild'),
(10212,'Impeach the guild leader?'),
(10213,'The leader has been offline for 7 days.'),
(10214,'Confirm: '),
(10215,'Friend request sent.'),
(10216,'Remaining: '),
(10217,'Today: '),
(10218,'Requires level '),
(10219,' to enter'),
(10223,'Please enter a guild name.'),
(10224,'Guild created.'),
(10225,'Please enter a keyword.'),
(10226,'No guild found.'),
(10227,'Cancel'),
(10228,'Apply'),
(10229,'The passwords do not match.'),
(10230,'Saved.'),
(10231,'Password changed.'),
(10232,'Edit Notice'),
(10233,'Edit Introduction'),
(10234,'Guild Hall'),
(10235,'Temple'),
(10236,'Guild Shop'),
(10237,'Guild Copy'),
(10238,'Spend '),
(10239,' guild EXP to raise the level-'),
(10240,' '),
(10241,' to level '),
(10242,'?'),
(10243,'Only the leader can do this.'),
(10244,'The guild was disbanded.'),
(10245,'You were expelled from the guild.'),
(10246,'Remove all other members before leaving.'),
(10247,'You left the guild.'),
(10248,'No applications.'),
(10249,'Worship'),
(10250,'Gold worship: 1'),
(10251,'Gold worship: 0'),
(10252,'-'),
(10253,'-'),
(10254,''),
(10255,'%'),
(10256,'Heroes in lineup: '),
(10257,'Ended'),
(10258,'d '),
(10259,'h '),
(10260,'m '),
(10261,'s'),
(10262,'Exchange'),
(10263,'Limited'),
(10264,'Floor '),
(10265,'Hero not found.'),
(10266,'Lineup saved.'),
(10267,'Could not save the lineup.'),
(10268,'Please enter a nickname.'),
(10269,'Please enter an invite code.'),
(10272,'Bronze Chest'),
(10273,'Silver Chest'),
(10274,'Gold Chest'),
(10275,'Today'),
(10276,'Yesterday'),
(10277,'2 days ago'),
(10278,'3 days ago'),
(10279,'4 days ago'),
(10280,'5 days ago'),
(10281,'6 days ago'),
(10282,'7 days ago'),
(10283,'Rewards claimed.'),
(10284,'No mail.'),
(10285,' days ago'),
(10286,'Accept'),
(10287,'Refuse'),
(10288,'Add'),
(10289,'Refuse'),
(10290,'Claim'),
(10291,'View'),
(10292,'View'),
(10293,'Treasure Hunt'),
(10294,'You have been removed as arena prince'),
(10295,'Border'),
(10296,'Leader'),
(10297,'Mine'),
(10298,'Battle'),
(10299,'This resource point is not open yet.'),
(10300,'You already occupy this target.'),
(10301,'No rob records for this target.'),
(10302,'Airship'),
(10303,'Gold Airship'),
(10304,'Resource Point'),
(10305,'Bonus: '),
(10306,'Income: '),
(10307,'Work time: '),
(10314,'No airships left today.'),
(10315,'Gold Airship'),
(10316,'Not robbed'),
(10317,'Robbed'),
(10318,'No journal yet.'),
(10319,'Idle'),
(10320,'Working'),
(10321,'Arrived'),
(10322,'No targets to rob.'),
(10323,'Airships left: '),
(10324,'Rewards claimed.'),
(10325,'No more records.'),
(10326,'Reach'),
(10327,'Claim your card today'),
(10328,'for double'),
(10329,'rewards'),
(10330,'Signed in: '),
(10331,'Confirm'),
(10332,'Sign In'),
(10333,' double'),
(10334,'Used to strengthen equipment.'),
(10335,'Used in the arena shop.'),
(10336,'Raises your level.'),
(10337,'Soul Jade'),
(10338,'Used to buy souls.'),
(10339,'The main currency for recharge.'),
(10340,'Hero Soul'),
(10341,'Used to strengthen heroes.'),
(10342,'Used to fight in copies.'),
(10343,'Used in the arena.'),
(10344,'Max: '),
(10345,'Free refreshes:'),
(10346,'Paid refreshes:'),
(10347,'Sold out'),
(10349,'Ranking'),
(10350,'$X$ is now open!'),
(10351,'Expand the pet bag by 5 slots for '),
(10352,'Gold inspire succeeded.'),
(10353,'Copper inspire succeeded.'),
(10354,'Inspire failed.'),
(10355,'Mystery Player'),
(10356,' donated: +'),
(10357,' guild EXP'),
(10359,'Buy this hero?'),
(10360,'A pet in battle cannot be removed.'),
(10361,'A pet in battle cannot be fed.'),
(10362,'A pet of this kind is already in a slot.'),
(10363,'The pet bag is full.'),
(10364,'You got '),
(10365,'Choose a pet.'),
(10366,'Skill points +$X$'),
(10367,'Training failed.'),
(10368,'Open this pet slot for 100 gold? Free from level 45.'),
(10369,'Open this pet slot for 300 gold? Free from level 50.'),
(10370,'Open this pet slot for 500 gold? Free from level 60.'),
(10371,'Open this pet slot for 600 gold?'),
(10372,'Open this pet slot for 800 gold?'),
(10374,'Choose pets to feed.'),
(10375,'Spend {0} gold?'),
(10376,'Skill unlocked.'),
(10377,'Skill locked.'),
(10378,'Lock'),
(10379,'Unlock'),
(10380,'Not enough copper to bet.'),
(10381,'Not open yet.'),
(10382,'You already placed a bet.'),
(10383,'Bet '),
(10384,' copper on '),
(10385,'?'),
(10386,'Preliminaries'),
(10387,'Finals'),
(10388,'Results are coming...'),
(10389,'Final'),
(10390,'Semifinal'),
(10391,'Quarterfinal'),
(10392,'Round of 8'),
(10393,'Round of 16'),
(10394,'Round of 32'),
(10395,'Current round:'),
(10396,'Unrivalled'),
(10397,'Drawing'),
(10398,'Betting is only open during the semifinals.'),
(10410,'No challenge cooldown to clear.'),
(10411,'Clear the cooldown for '),
(10412,' gold?'),
(10414,'The cooldown is already over.'),
(10415,'Signed up'),
(10416,'Not signed up'),
(10417,' defeated '),
(10418,' in battle'),
(10419,' fended off '),
(10420,'Sign up for '),
(10421,' copper?'),
(10422,'Challenge this seat for '),
(10423,' copper?'),
(10424,'Wait for the cooldown.'),
(10425,'Already signed up.'),
(10426,'Signed-up players cannot challenge.'),
(10431,'F'),
(10434,'Not refined'),
(10439,'Day $X$'),
(10440,'You can choose up to 5.'),
(10441,'Change'),
(10442,'Choose something to refine.'),
(10443,'Refine rewards'),
(10444,'Rebirth rewards'),
(10445,'Nothing to refine.'),
(10446,'Choose heroes.'),
(10447,'Choose equipment.'),
(10448,'Choose treasures.'),
(10449,'Choose fashion.'),
(10450,'You can choose up to 5.'),
(10453,'Copper, for training heroes and equipment.'),
(10454,'Recharge $X$ more gold for the next VIP level.'),
(10455,'First recharge bonus'),
(10456,'Recharge to become VIP'),
(10457,'Recharge to get $X$x gold'),
(10458,'Item bought.'),
(10459,'Shared.'),
(10460,'Level $X$ wheel rewards'),
(10461,'Change Equipment'),
(10462,'Change Treasure'),
(10463,'No heroes can be used as material.'),
(10464,'Choose heroes to use as material first.'),
(10465,'One-click equip unlocks at level 35.'),
(10466,'Joined the lineup.'),
(10467,'Removed.'),
(10468,'Using 4-star or better material. Continue?'),
(10469,'Advance'),
(10470,'No heroes in the lineup.'),
(10472,'Choose Heroes'),
(10473,'Heroes to use as material'),
(10474,'No heroes available.'),
(10475,'Choose Treasures'),
(10476,'Treasures to use as material'),
(10477,'No treasures available.'),
(10478,'This player has no heroes.'),
(10479,'Active bonds: {0}'),
(10480,'Completed'),
(10481,'Need 30 points'),
(10482,'Need 60 points'),
(10483,'Need 90 points'),
(10484,'Progress: '),
(10485,'Reconnect'),
(10486,'Not enough points.'),
(10487,'Bought.'),
(10488,'Not enough resources.'),
(10492,'Truce ends in: '),
(10493,'Truce started: no one can rob you.'),
(10494,'High chance'),
(10495,'Good chance'),
(10496,'Fair chance'),
(10497,'Low chance'),
(10498,'Floor $X$ reward'),
(10499,'Free resets: '),
(10500,'$X$ floors to the top'),
(10501,'Reset the tower for '),
(10502,'Reset the tower to floor 1?'),
(10503,'Buy a mystery try?'),
(10504,'VIP '),
(10505,' can buy '),
(10506,'Buy a challenge for '),
(10507,' gold?'),
(10508,'Tower reset.'),
(10509,'Mystery try bought.'),
(10510,'Sweep stopped.'),
(10511,'Win the battle'),
(10512,'Win within '),
(10513,' rounds'),
(10514,'Keep HP above '),
(10515,'Heroes alive: '),
(10516,'Claim now'),
(10517,'Please enter a name.'),
(10518,'Name changed.'),
(10519,'Recharge for VIP privileges.'),
(10520,'Soul Jade：'),
(10521,'Limit: '),
(10525,'Unlocks at level $X$'),
(10536,'Not open yet.'),
(10537,'Soul'),
(10538,'Equipment'),
(10539,'Reset today''s tries for $X$ gold?'),
(10540,'Sweep needs level 30 or VIP 2.'),
(10541,'Max'),
(10543,'Lock'),
(10544,'Unlock'),
(10546,'Refresh the shop?'),
(10547,'The order failed, please try again.'),
(10548,' copper/hour'),
(10549,'Guild battle prepares in '),
(10550,'Guild battle in progress'),
(10555,'Final Damage'),
(10556,'Final Defense'),
(10557,'Unsaved refinement will be lost. Cancel?'),
(10558,'btn_limitshop'),
(10559,'btn_rechargegift'),
(10560,'btn_weekenshop'),
(10561,'Opens at level {0}.'),
(10564,'Claim'),
(10565,'Claimed'),
(10566,' to '),
(10567,'Rewards claimed.'),
(10568,'No rewards to claim.'),
(10569,'Spend Rewards'),
(10570,'Go'),
(10571,'Rewards for spending gold during the event'),
(10572,'Point: '),
(10573,'You cannot leave while cards are flipping.'),
(10574,'$X$ won '),
(10575,'[0095FF]$X$ [-]$Name$ scored [FFF40C]$Num$[-] points'),
(10576,'Next free: '),
(10577,'Free now'),
(10578,'My points: '),
(10579,' gold'),
(10580,'Attack'),
(10581,'Defend'),
(10582,'Welcome, {0}!'),
(10583,'Status: {0}'),
(10584,' hit for'),
(10585,'My damage: '),
(10586,'Defender'),
(10587,'Attacker'),
(10588,'{0}''s boss'),
(10589,'{0}''s base'),
(10590,'Revived.'),
(10591,'Chest handed out.'),
(10592,'Chests: {0}'),
(10593,'Cost: {0} gold'),
(10594,'Opponent: '),
(10595,'Damage Rank'),
(10596,'Guild Rank'),
(10597,'{0} (leader {1}) won the guild battle!'),
(10598,'My reward:'),
(10599,'Attack Log'),
(10600,'Defense Log'),
(10601,'{0} hit {1} for {2} damage'),
(10602,'{0} attacked {1}; {2} hit {3} for {4}'),
(10603,'{1} hit {0} for {2} damage'),
(10604,'{0} finished off {1} with {2} damage'),
(10605,'{0} dealt {1} damage'),
(10606,'You hit {0} for {1} damage'),
(10607,'{0} attacked {1}; {2} hit {3} for {4}'),
(10608,'{0} finished off your boss ({1}, {2} damage)'),
(10609,'{0} finished off {1} with {2} damage'),
(10610,'{0} finished off {1} with {2} damage'),
(10611,'No last hit yet'),
(10612,'Last hit: {0}'),
(10613,'Top three: '),
(10614,'No last hit yet'),
(10615,'Last hit: '),
(10616,'Max '),
(10617,'Endurance +{0}'),
(10618,'Spars with this friend today: {1}/{0}'),
(10619,'Requires VIP {0}.'),
(10620,'Spins left: {0}'),
(10621,'Ends in {0}d {1}h {2}m'),
(10622,'From {0} to {1}'),
(10623,'Signed'),
(10624,'Round of {0}'),
(10625,'Not ranked'),
(10626,'My rank'),
(10627,'My score'),
(10628,'Only 4-star heroes can advance.'),
(10629,'Unlocks at level {0}.'),
(10630,'VIP {0}'),
(10639,'Copper'),
(10640,'Stamina'),
(10641,'Endurance'),
(10642,'Hero Soul'),
(10643,'Prestige'),
(10646,'Choose items to sell.'),
(10657,'Reply'),
(10658,'Mail sent.'),
(10659,'Message cannot be empty.'),
(10660,'Rob failed.'),
(10661,'Message cannot be empty.'),
(10662,'Not enough prestige.'),
(10700,' (limited)'),
(10801,'wins in a row'),
(10802,'{0} scored [{1}]{2}[-], gold {3}, copper {4}, gift {5}'),
(10803,'{0} won [{1}]{2}[-] against [{3}]{4}[-] ({5})'),
(10804,'{0} lost [{1}]{2}[-] against [{3}]{4}[-] ({5})'),
(10806,'Wei'),
(10807,'Shu'),
(10808,'Leave the camp battle?'),
(10809,'The camp battle is over.'),
(10901,'Contest over'),
(10906,'Power: '),
(11025,'Reach level $x1$ to get $x2$ gold'),
(11026,'Not reached'),
(11028,'Updated at $X$'),
(11029,'not ranked'),
(11030,'My rank: '),
(11031,'Rob x10 unlocks at level 38 or VIP 3.'),
(11032,'Friend'),
(11033,':'),
(11034,'Remove{0}'),
(11035,'Stamina sent to all friends.'),
(11041,'Get '),
(11044,'Rank: {0}'),
(12000,'Item'),
(12011,'Weapon'),
(12012,'Armor'),
(12013,'Helmet'),
(12014,'Accessory'),
(12030,'Item'),
(12040,'Consumable'),
(12050,'Fragment'),
(12070,'Muhon'),
(12080,'Material'),
(12090,'Chest'),
(12100,'Prop'),
(12111,'Horse'),
(12112,'Book'),
(12120,'Treasure Fragment'),
(12130,'War Soul'),
(12140,'Fashion'),
(12150,'Gift'),
(99999,'1.0.0');
INSERT INTO sg_switch VALUES
(1,'Lineup',1,'Lineup unlocks at level xx.',0,'Arrange the heroes you take into battle.','sys_squad'),
(2,'Equipment Strengthening',3,'Strengthening unlocks at level xx.',1,'Strengthen equipment to raise its attributes.','sys_equipstrength'),
(3,'Shop',2,'The shop unlocks at level xx.',1,'Recruit heroes and buy items.','sys_shop'),
(4,'Daily Sign-in',4,'Sign-in unlocks at level xx.',1,'Sign in every day for rewards.','sys_sign'),
(5,'Level Gifts',1,'Level gifts unlock at level xx.',0,'Claim a gift at every level milestone.','sys_levelgift'),
(6,'Elite Copies',8,'Elite copies unlock at level xx.',1,'Harder copies that drop hero fragments.','sys_elitecopy'),
(7,'Daily Quests',6,'Daily quests unlock at level xx.',1,'Finish daily quests for points and chests.','sys_dailyquest'),
(8,'Arena',10,'The arena unlocks at level xx.',1,'Fight other lords for rank and prestige.','sys_arena'),
(9,'Famous Generals',15,'Famous generals unlock at level xx.',1,'Befriend famous generals for lasting bonuses.','sys_famousgeneral'),
(10,'Refinery',12,'The refinery unlocks at level xx.',1,'Refine unused heroes and equipment into resources.','sys_refine'),
(11,'Destiny',11,'Destiny unlocks at level xx.',1,'Light destiny stars to power up all heroes.','sys_destiny'),
(12,'Activity Copies',9,'Activity copies unlock at level xx.',1,'Daily copies full of copper and EXP.','sys_activitycopy'),
(13,'Treasure Rob',12,'Treasure rob unlocks at level xx.',1,'Rob treasure fragments from other lords.','sys_robtreasure'),
(14,'Treasure Strengthening',12,'Treasure strengthening unlocks at level xx.',1,'Feed treasures to strengthen them.','sys_treasurestrength'),
(15,'Treasure Refining',18,'Treasure refining unlocks at level xx.',1,'Refine treasures for extra attributes.','sys_treasurepurify'),
(16,'Equipment Refinement',16,'Refinement unlocks at level xx.',1,'Reroll the bonus attributes of equipment.','sys_equipbaptize'),
(17,'Contest',14,'The contest unlocks at level xx.',1,'Challenge rivals of your level for points.','sys_contest'),
(18,'Trial Tower',13,'The trial tower unlocks at level xx.',1,'Climb the tower floor by floor for rich rewards.','sys_practicetower'),
(19,'Pets',10,'Pets unlock at level xx.',1,'Raise pets that fight beside your heroes.','sys_pet'),
(20,'Astrology',20,'Astrology unlocks at level xx.',1,'Read the stars for rare rewards.','sys_astral'),
(21,'War Souls',25,'War souls unlock at level xx.',1,'Hunt war souls and equip them on heroes.','sys_warsoul'),
(22,'Guild',10,'Guilds unlock at level xx.',1,'Join a guild and fight together.','sys_army'),
(23,'World Boss',22,'The world boss unlocks at level xx.',1,'Join every lord against the world boss.','sys_bossfight'),
(24,'Resource War',30,'The resource war unlocks at level xx.',1,'Send airships to mine and rob resources.','sys_resources');
INSERT INTO sg_guide VALUES
(1801,18,0,1,'The Trial Tower is open! Climb it for rich rewards.','bottomRight',1,0,'center',0,0,0,0,1),
(1802,18,0,1,'Tap the Trial Tower to enter.','topLeft',1,0,'center',0,0,0,0,1),
(1803,18,2,1,'Tap Challenge to fight the first floor.','topRight',1,0,'center',0,0,0,0,1);
INSERT INTO sg_createrolestring VALUES
('surname','["Zhuge","Sima","Xiahou","Zhao","Sun","Lu","Huang","Ma"]'),
('male_name','["Liang","Yun","Chao","Meng","Wei","Bo","Xun","Tong"]'),
('female_name','["Ying","Lan","Xue","Ling","Yue","Hua","Qiao","Zhen"]');
INSERT INTO sg_gametips VALUES
('Strengthen your heroes in the Lineup to win harder battles.'),
('Clear a copy with three stars to open its chests.'),
('Heroes with a bond fight better side by side.'),
('Sign in every day for free rewards.');
INSERT INTO sg_levelup VALUES
(2,110,240,390,560,750,960,1190,1440,1710,2000,2310,2640,2990,3360,3750,4160,4590,5040,5510,6000,6510,7040,7590,8160,8750,9360,9990,10640,11310,12000,12710,13440,14190,14960,15750,16560,17390,18240,19110,20000,20910,21840,22790,23760,24750,25760,26790,27840,28910,30000,31110,32240,33390,34560,35750,36960,38190,39440,40710,42000,43310,44640,45990,47360,48750,50160,51590,53040,54510,56000,57510,59040,60590,62160,63750,65360,66990,68640,70310,72000,73710,75440,77190,78960,80750,82560,84390,86240,88110,90000,91910,93840,95790,97760,99750,101760,103790,105840,107910,110000,112110,114240,116390,118560,120750,122960,125190,127440,129710,132000,134310,136640,138990,141360,143750,146160,148590,151040,153510,156000,158510,161040,163590,166160,168750,171360,173990,176640,179310,182000,184710,187440,190190,192960,195750,198560,201390,204240,207110,210000,212910,215840,218790,221760,224750,227760,230790,233840,236910,240000,243110,246240,249390,252560,255750,258960,262190,265440,268710,272000,275310,278640,281990,285360,288750,292160,295590,299040,302510,306000,309510,313040,316590,320160,323750,327360,330990,334640,338310,342000,345710,349440,353190,356960,360750,364560,368390,372240,376110,380000,383910,387840,391790,395760,399750,403760,407790,411840,415910,420000),
(101,55,120,195,280,375,480,595,720,855,1000,1155,1320,1495,1680,1875,2080,2295,2520,2755,3000,3255,3520,3795,4080,4375,4680,4995,5320,5655,6000,6355,6720,7095,7480,7875,8280,8695,9120,9555,10000,10455,10920,11395,11880,12375,12880,13395,13920,14455,15000,15555,16120,16695,17280,17875,18480,19095,19720,20355,21000,21655,22320,22995,23680,24375,25080,25795,26520,27255,28000,28755,29520,30295,31080,31875,32680,33495,34320,35155,36000,36855,37720,38595,39480,40375,41280,42195,43120,44055,45000,45955,46920,47895,48880,49875,50880,51895,52920,53955,55000,56055,57120,58195,59280,60375,61480,62595,63720,64855,66000,67155,68320,69495,70680,71875,73080,74295,75520,76755,78000,79255,80520,81795,83080,84375,85680,86995,88320,89655,91000,92355,93720,95095,96480,97875,99280,100695,102120,103555,105000,106455,107920,109395,110880,112375,113880,115395,116920,118455,120000,121555,123120,124695,126280,127875,129480,131095,132720,134355,136000,137655,139320,140995,142680,144375,146080,147795,149520,151255,153000,154755,156520,158295,160080,161875,163680,165495,167320,169155,171000,172855,174720,176595,178480,180375,182280,184195,186120,188055,190000,191955,193920,195895,197880,199875,201880,203895,205920,207955,210000);
INSERT INTO sg_levelup(id,lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8,lv9,lv10,lv11,lv12,lv13,lv14,lv15,lv16,lv17,lv18,lv19,lv20,lv21,lv22,lv23,lv24,lv25,lv26,lv27,lv28,lv29,lv30) VALUES
(201,10,20,30,40,50,60,70,80,90,100,110,120,130,140,150,160,170,180,190,200,210,220,230,240,250,260,270,280,290,300),
(301,50,200,450,800,1250,1800,2450,3200,4050,5000,6050,7200,8450,9800,11250,12800,14450,16200,18050,20000,22050,24200,26450,28800,31250,33800,36450,39200,42050,45000);
INSERT INTO sg_levelup(id,lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8,lv9,lv10) VALUES
(401,100,200,300,400,500,600,700,800,900,1000);
INSERT INTO sg_hero VALUES
(1,'Lord',1,0,1,5,5,15,0,'The lord of the realm.','head_1','quan_1','quan_1','zhan_1',8000,8000,8000,2400,180,320,120,9,110,8,11,12,'1|10|1,2|1|2','',1,'1|1,2|2','0|1,1|1,2|1',0,0,0),
(2,'Guan Yu',1,1,1,5,5,14,1,'The god of war, loyal to the end.','head_2','quan_2','quan_2','zhan_2',9000,9700,7500,2600,190,340,130,9,100,7,21,22,'1|10|1,2|1|2','1',2,'1|1,2|2','0|2,1|2,2|2',0,5000,500),
(3,'Zhang Fei',1,1,1,4,4,13,1,'A fierce warrior with a thunderous roar.','head_3','quan_3','quan_3','zhan_3',8500,9800,3000,2500,170,330,120,8,90,6,31,32,'1|10|1','1',3,'1|1,2|2','0|3,1|3,2|3',0,3000,300),
(4,'Liao Hua',1,1,1,3,3,11,0,'A steady officer of Shu.','head_4','quan_4','quan_4','zhan_4',6500,7000,5500,1800,120,240,90,6,80,5,41,42,'','2',4,'1|1','0|4,1|4',0,1000,100);
INSERT INTO sg_skill VALUES
(11,'Strike','Deals 100% attack damage to one enemy.'),
(12,'Lord''s Command','Deals 150% attack damage to the front row.'),
(21,'Green Dragon Slash','Deals 110% attack damage to one enemy.'),
(22,'Blade of the War God','Deals 180% attack damage to one column.'),
(31,'Roar','Deals 100% attack damage and may stun.'),
(32,'Changban Bridge','Deals 160% attack damage to the front row.'),
(41,'Spear Thrust','Deals 100% attack damage to one enemy.'),
(42,'Charge','Deals 140% attack damage to one enemy.');
INSERT INTO sg_talent VALUES
(1,'Valor','Attack +5%'),
(2,'Iron Will','HP +5%');
INSERT INTO sg_profit VALUES
(1,'Peach Garden Oath','Attack +15% when Guan Yu and Zhang Fei fight together.','1|2,1|3','9|15'),
(2,'Trusted Blade','HP +10% when wearing the Iron Sword.','2|2001','1|10');
INSERT INTO sg_hero_forward VALUES
(1,10,5000,'1002|1',''),
(2,20,20000,'1002|3','4|1');
INSERT INTO sg_star VALUES
(2,'quan_2',401,'s1|9|20,s4|1|200,s2|4|10,s3|5|10');
INSERT INTO sg_star_ratio VALUES
(401,1500,2000,2500,3000,3500,4000,4500,5000,5500,6000);
INSERT INTO sg_item VALUES
(1001,'Stamina Potion',3,0,2,2,0,'item_1001','item_1001','Restores 20 stamina.','',0,0,0,0,0,0,0,'1|5|20','',100,0),
(1002,'Advance Stone',3,0,3,3,0,'item_1002','item_1002','Used to advance heroes.','',0,0,0,0,0,0,0,'','',500,0),
(2001,'Iron Sword',1,1,2,2,10,'equip_2001','equip_2001','A plain but sturdy sword.','9|50|500',0,11,201,0,0,0,0,'','',500,0);
INSERT INTO sg_equipwash VALUES
(1101,0,201,500,100,100,200,0,0);
INSERT INTO sg_pet VALUES
(1,'Fire Qilin',4,4,14,'pet_1','pet_head_1',301,4,10,'1,2','0|0|1000','3,4');
INSERT INTO sg_pet_skill VALUES
(1,'Flame Claw','Attack +100','petskill_1',3,'9|100','',''),
(2,'Scale Guard','Defense +80','petskill_2',3,'4|80','',''),
(3,'Blazing Spirit','Talent: attack +5%','petskill_3',4,'9|5','',''),
(4,'Qilin Blessing','Talent: HP +5%','petskill_4',4,'1|5','','');
INSERT INTO sg_affix VALUES
(1,'HP'),
(4,'Defense'),
(5,'Magic Defense'),
(6,'Command'),
(7,'Force'),
(8,'Wisdom'),
(9,'Attack');
INSERT INTO sg_destiny VALUES
(1,0,2,'Taiyi I',1,1000,'1|100'),
(2,1,3,'Taiyi II',2,1500,'9|20'),
(3,2,4,'Taiyi III',3,2000,'4|30,5|30'),
(4,3,5,'Taiyi IV',3,2500,'7|200'),
(5,4,0,'Taiyi V',4,3000,'1|150');
INSERT INTO sg_copy VALUES
(1,0,1,'Yellow Turban Rising',9,'3,6,9','1|0|500','1|0|1000','1|0|2000','copy_1','head_2','copybg_1',0);
INSERT INTO sg_point VALUES
(1001,1,'Zhuo Commandery','head_1',20,6,100,150,200,5,8,10,1,1,1,'','101',''),
(1002,1,'Yellow Turban Camp','head_3',20,6,150,200,250,5,8,10,1,1,1,'','',''),
(1003,1,'Zhang Jiao','head_4',5,10,300,400,500,10,15,20,1,1,1,'','','');
INSERT INTO sg_army VALUES
(101,'Yellow Turban Vanguard',1001,'1001','','1002');
INSERT INTO sg_talk VALUES
('t1001',1001,0,0,999,0,'[HERO]','Yellow Turbans are raiding the village. To arms!'),
('t1002',1001,1,1,0,2,'Bandit','Hand over your grain!'),
('t1003',1002,1,0,999,0,'[HERO]','The village is safe. On to the capital!');
INSERT INTO sg_npcheader VALUES
(250,'hero_female'),
(251,'hero_male'),
(2,'bandit');
INSERT INTO sg_aster VALUES
(1,'aster_1'),
(2,'aster_2'),
(3,'aster_3'),
(4,'aster_4'),
(5,'aster_5'),
(6,'aster_6'),
(7,'aster_7'),
(8,'aster_8');
INSERT INTO sg_hero VALUES
(61,'Zhou Cang',1,1,1,2,2,10,0,'A loyal guard of Guan Yu.','head_61','quan_61','quan_61','zhan_61',6000,6500,4000,1700,110,230,85,6,75,5,41,42,'','2',4,'1|1','0|61,1|61',0,800,80),
(62,'Zhao Yun',1,1,1,4,4,12,1,'The dragon of Changshan.','head_62','quan_62','quan_62','zhan_62',8800,9500,7000,2500,180,330,125,8,95,7,41,42,'','2',4,'1|1','0|62,1|62',0,3000,300);
INSERT INTO sg_show VALUES
(1,'61,4'),
(2,'62,3'),
(3,'2'),
(4,''),
(5,'2001'),
(6,''),
(7,''),
(8,''),
(9,''),
(10,'');
INSERT INTO sg_item VALUES
(13001,'Tiger Soul',13,9,1,1,0,'soul_13001','soul_13001','A war soul of attack.','9|30|5',0,0,0,501,0,0,0,'','',0,10),
(13002,'Turtle Soul',13,4,2,2,0,'soul_13002','soul_13002','A war soul of defense.','4|20|4',0,0,0,501,0,0,0,'','',0,20),
(13003,'Crane Soul',13,1,3,3,0,'soul_13003','soul_13003','A war soul of life.','1|200|30',0,0,0,501,0,0,0,'','',0,40),
(13004,'Phoenix Soul',13,7,4,4,0,'soul_13004','soul_13004','A war soul of force.','7|300|50',0,0,0,501,0,0,0,'','',0,80),
(13005,'Dragon Soul',13,9,5,5,0,'soul_13005','soul_13005','A war soul of fury.','9|120|20',0,0,0,501,0,0,0,'','',0,160),
(13006,'Soul Crystal',13,0,1,1,0,'soul_13006','soul_13006','Upgrade material for war souls.','',0,0,0,501,0,0,0,'','',0,50),
(4001,'Spirit Fruit',4,0,2,2,0,'petfood_4001','petfood_4001','Pet food: 100 pet EXP.','',0,0,0,0,0,0,0,'','',100,100),
(5101,'Ice Turtle Fragment',5,1,3,3,0,'pet_head_2','pet_head_2','Collect 10 to hatch an Ice Turtle.','',0,0,0,0,2,10,0,'','',0,0);
INSERT INTO sg_levelup(id,lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8,lv9,lv10,lv11,lv12,lv13,lv14,lv15,lv16,lv17,lv18,lv19,lv20,lv21,lv22,lv23,lv24,lv25,lv26,lv27,lv28,lv29,lv30) VALUES
(501,50,140,270,440,650,900,1190,1520,1890,2300,2750,3240,3770,4340,4950,5600,6290,7020,7790,8600,9450,10340,11270,12240,13250,14300,15390,16520,17690,18900);
INSERT INTO sg_huntsoul VALUES
(1,'White Dragon','Hunts common souls.','13001,13002,13006'),
(2,'Azure Dragon','Hunts souls of up to three stars.','13001,13002,13003,13006'),
(3,'Sky Wolf','Hunts souls of up to three stars.','13002,13003,13006'),
(4,'Purple Phoenix','Hunts souls of up to four stars.','13003,13004,13006'),
(5,'Red Qilin','Hunts the rarest souls.','13004,13005');
INSERT INTO sg_pet VALUES
(2,'Ice Turtle',3,3,12,'pet_2','pet_head_2',301,4,10,'2,1','0|0|1000','4,3');
-- Shop, recharge and VIP (helper i11)
INSERT INTO sg_vip VALUES
(0,0,'VIP 0: elite copy resets 1, trial tower buys 1 a day.','','1|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',1),
(1,100,'VIP 1: elite copy resets 1, trial tower buys 1 a day.','3001|1','1|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',1),
(2,300,'VIP 2: elite copy resets 2, trial tower buys 1 a day.','3001|1','2|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',1),
(3,500,'VIP 3: elite copy resets 2, trial tower buys 2 a day.','3002|1','2|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',2),
(4,1000,'VIP 4: elite copy resets 3, trial tower buys 2 a day.','3002|1','3|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',2),
(5,2000,'VIP 5: elite copy resets 3, trial tower buys 2 a day.','3002|1','3|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',2),
(6,3000,'VIP 6: elite copy resets 4, trial tower buys 3 a day.','3002|1','4|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',3),
(7,5000,'VIP 7: elite copy resets 4, trial tower buys 3 a day.','3002|1','4|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',3),
(8,7000,'VIP 8: elite copy resets 5, trial tower buys 3 a day.','3002|1','5|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',3),
(9,10000,'VIP 9: elite copy resets 5, trial tower buys 4 a day.','3002|1','5|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',4),
(10,15000,'VIP 10: elite copy resets 6, trial tower buys 4 a day.','3002|1','6|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',4),
(11,20000,'VIP 11: elite copy resets 6, trial tower buys 4 a day.','3002|1','6|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',4),
(12,30000,'VIP 12: elite copy resets 7, trial tower buys 5 a day.','3002|1','7|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',5),
(13,50000,'VIP 13: elite copy resets 7, trial tower buys 5 a day.','3002|1','7|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',5),
(14,100000,'VIP 14: elite copy resets 8, trial tower buys 5 a day.','3002|1','8|20|10','300001|2|20|10,300002|2|20|10,300003|2|20|10',5);
INSERT INTO sg_hero_view VALUES
(1,'2,3'),
(2,'2,3,4'),
(3,'3,4');
INSERT INTO sg_item VALUES
(3001,'Small VIP Pack',3,0,3,3,0,'gift_3001','gift_3001','5 Stamina Potions and 1000 copper.','',0,0,0,0,0,0,0,'3|1001|5,1|0|1000','',0,0),
(3002,'Large VIP Pack',3,0,4,4,0,'gift_3002','gift_3002','3 Advance Stones, Liao Hua and 5000 copper.','',0,0,0,0,0,0,0,'3|1002|3,4|4|1,1|0|5000','',0,0),
(10042,'Prestige Token',3,0,2,2,0,'item_10042','item_10042','Use it for 100 prestige.','',0,0,0,0,0,0,0,'1|7|100','',0,0);
-- i10: bag, equipment, treasures, fashion
INSERT INTO sg_item VALUES
(1003,'Bronze Chest',15,0,3,3,0,'item_1003','item_1003','Open it and choose one reward.','',0,0,0,0,0,0,0,'3|1002|2,3|1001|3','',0,0),
(1004,'Silver Chest',8,0,3,3,0,'item_1004','item_1004','Opens with a Silver Key.','',0,0,0,0,0,0,1005,'3|1002|1','',100,0),
(1005,'Silver Key',3,0,2,2,0,'item_1005','item_1005','Opens a Silver Chest.','',0,0,0,0,0,0,0,'','',50,0),
(2002,'Green Dragon Blade',1,1,4,4,12,'equip_2002','equip_2002','Guan Yu''s famous glaive.','9|200|2000',0,11,201,0,0,0,0,'','',2000,0),
(2003,'Tiger Helm',1,2,3,3,11,'equip_2003','equip_2003','Part of the Tiger suit.','4|60|600',1,11,201,0,0,0,0,'','',800,0),
(2004,'Tiger Armor',1,3,3,3,11,'equip_2004','equip_2004','Part of the Tiger suit.','5|60|600',1,11,201,0,0,0,0,'','',800,0),
(2005,'Tiger Boots',1,4,3,3,11,'equip_2005','equip_2005','Part of the Tiger suit.','1|600|6000',1,11,201,0,0,0,0,'','',800,0),
(2006,'Tiger Blade',1,1,3,3,11,'equip_2006','equip_2006','Part of the Tiger suit.','9|90|900',1,11,201,0,0,0,0,'','',800,0),
(5201,'Green Dragon Blade Fragment',5,0,4,4,0,'equip_2002','equip_2002','Collect 5 to forge a Green Dragon Blade.','',0,0,0,0,2002,5,0,'','1001,1002',100,0),
(5202,'Tiger Helm Fragment',5,0,3,3,0,'equip_2003','equip_2003','Collect 10 to forge a Tiger Helm.','',0,0,0,0,2003,10,0,'','1003',50,0),
(501001,'Jade Horse',11,1,2,2,8,'treasure_501001','treasure_501001','Feed it to a horse to strengthen it.','1|100|1000',0,0,0,601,0,0,0,'','',300,100),
(11001,'Red Hare',11,1,4,4,13,'treasure_11001','treasure_11001','The finest horse under heaven.','9|100|1000',0,0,0,601,0,0,0,'','',3000,500),
(14001,'Crimson Robe',14,0,4,4,12,'dress_14001','dress_14001','A robe of crimson silk.','',0,0,0,0,0,0,0,'','',0,0),
(14901,'Fashion Essence',10,0,3,3,0,'item_14901','item_14901','Used to strengthen fashion.','',0,0,0,0,0,0,0,'','',0,0),
(60007,'Wash Stone',10,0,3,3,0,'item_60007','item_60007','Used to wash equipment.','',0,0,0,0,0,0,0,'','',0,0);
INSERT INTO sg_suit VALUES
(1,'Tiger Suit','2006,2003,2004,2005','1|500,9|50','4|40,5|40','1|1000,9|100,4|80,5|80');
INSERT INTO sg_treasure VALUES
(501001,'','',0,'','','',''),
(11001,'','3|9|50,5|9|100',1,'9|20','2|11','0|5000,1|6000,2|7000,3|8000,4|9000,5|10000,6|11000,7|12000,8|13000,9|14000,10|15000','0|501001|1,1|501001|1,2|501001|1,3|501001|1,4|501001|2,5|501001|2,6|501001|2,7|501001|2,8|501001|3,9|501001|3,10|501001|3');
INSERT INTO sg_profit VALUES
(11,'Red Hare Rider','Attack +20% when Guan Yu rides the Red Hare.','2|11001','9|20');
INSERT INTO sg_dress VALUES
(14001,'Crimson Robe',1,4,'dress_14001','head_dress_14001','quan_dress_14001','zhan_dress_14001','1|500,9|50,4|30,5|30','1|50,9|5,4|3,5|3',20,1000,2,14901);
INSERT INTO sg_levelup(id,lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8,lv9,lv10) VALUES
(601,100,250,450,700,1000,1400,1900,2500,3200,4000);
-- Heroes and squad (issue 8): hero souls (type 7, combine_id = hero), favour gifts (type 9, sellexp = favour), famous generals
INSERT INTO sg_item VALUES
(7002,'Guan Yu Soul',7,0,5,5,0,'head_2','head_2','Gather 10 to recruit Guan Yu.','',0,0,0,0,2,10,0,'','',0,0),
(7004,'Liao Hua Soul',7,0,3,3,0,'head_4','head_4','Gather 10 to recruit Liao Hua.','',0,0,0,0,4,10,0,'','',0,0),
(9001,'Fine Wine',9,0,3,3,0,'item_9001','item_9001','A gift for a famous general: favour +50.','',0,0,0,0,0,0,0,'','',100,50);
INSERT INTO sg_star VALUES
(3,'quan_3',401,'s1|9|15,s4|1|150,s2|4|8,s3|5|8');
INSERT INTO sg_star_achievement VALUES
(1,'Rising Fame',1),
(2,'Renowned Lords',5),
(3,'Legends of the Age',10);
-- guild (issue 13)
INSERT INTO sg_levelup(id,lv1,lv2,lv3,lv4,lv5,lv6,lv7,lv8,lv9,lv10,lv11,lv12,lv13,lv14,lv15,lv16,lv17,lv18,lv19,lv20,lv21) VALUES
(2001,1000,2000,3000,4000,5000,6000,7000,8000,9000,10000,11000,12000,13000,14000,15000,16000,17000,18000,19000,20000,21000),
(2002,1500,3000,4500,6000,7500,9000,10500,12000,13500,15000,16500,18000,19500,21000,22500,24000,25500,27000,28500,30000,31500),
(2003,1500,3000,4500,6000,7500,9000,10500,12000,13500,15000,16500,18000,19500,21000,22500,24000,25500,27000,28500,30000,31500),
(2004,2000,4000,6000,8000,10000,12000,14000,16000,18000,20000,22000,24000,26000,28000,30000,32000,34000,36000,38000,40000,42000),
(2005,2000,4000,6000,8000,10000,12000,14000,16000,18000,20000,22000,24000,26000,28000,30000,32000,34000,36000,38000,40000,42000);
INSERT INTO sg_teamcopy VALUES
(400102,400103,1,1,'Yellow Turban Remnants','teamcopy_1','head_3',2,100,'1001|50,1002|20'),
(400103,400104,1,2,'Dong Zhuo''s Guard','teamcopy_2','head_4',3,150,'1002|30'),
(400104,0,1,3,'Hulao Pass','teamcopy_3','head_4',3,200,'2001|10');
INSERT INTO sg_point VALUES
(4001,0,'Remnant Camp','head_3,head_4',5,0,0,0,0,0,0,0,1,1,1,'','','4001,4002');
INSERT INTO sg_army VALUES
(4001,'Turban Archers',4001,'0','','0'),
(4002,'Zhang Bao',4001,'0','','0');
INSERT INTO sg_dailytask VALUES
(2,'Copy Raider','Clear any copy 5 times.','task_copy',10,5),
(4,'Arena Challenger','Fight in the arena 3 times.','task_arena',20,3),
(9,'Boss Hunter','Attack the world boss once.','task_boss',20,1),
(10,'Good Friend','Give stamina to 2 friends.','task_friend',10,2);
INSERT INTO sg_dailyscore VALUES
(1,'1|0|5000'),
(2,'1|1|20,3|1001|2'),
(3,'1|1|50,3|1002|3');
-- Events of the hub (issue 20): the mystical hero cards (type 7, combine_id = hero)
INSERT INTO sg_item VALUES
(410012,'Zhou Cang Card',7,0,2,2,0,'head_61','head_61','Recruits Zhou Cang at once.','',0,0,0,0,61,1,0,'','',0,0),
(410013,'Guan Yu Card',7,0,5,5,0,'head_2','head_2','Recruits Guan Yu at once.','',0,0,0,0,2,1,0,'','',0,0),
(410015,'Zhang Fei Card',7,0,4,4,0,'head_3','head_3','Recruits Zhang Fei at once.','',0,0,0,0,3,1,0,'','',0,0),
(410017,'Liao Hua Card',7,0,3,3,0,'head_4','head_4','Recruits Liao Hua at once.','',0,0,0,0,4,1,0,'','',0,0),
(410018,'Zhao Yun Card',7,0,4,4,0,'head_62','head_62','Recruits Zhao Yun at once.','',0,0,0,0,62,1,0,'','',0,0),
(410019,'Zhao Yun Elite Card',7,0,5,5,0,'head_62','head_62','Recruits Zhao Yun at once.','',0,0,0,0,62,1,0,'','',0,0);
INSERT INTO sg_code VALUES (10076,'Wrong invite code.');
INSERT INTO sg_code VALUES (10077,'A newer version of the game is available.');
-- treasure rob (issue 17)
INSERT INTO sg_item VALUES
(501301,'Shadow Steed',11,1,3,3,0,'treasure_501301','treasure_501301','A treasure forged from 3 pieces.','1|100|1000',0,0,0,601,0,0,0,'','',300,0),
(5013011,'Shadow Steed Mane',12,1,3,3,0,'piece_5013011','piece_5013011','A piece of the Shadow Steed. Rob it from other lords.','',0,0,0,0,501301,1,0,'','',10,0),
(5013012,'Shadow Steed Saddle',12,1,3,3,0,'piece_5013012','piece_5013012','A piece of the Shadow Steed. Rob it from other lords.','',0,0,0,0,501301,1,0,'','',10,0),
(5013013,'Shadow Steed Hoof',12,1,3,3,0,'piece_5013013','piece_5013013','A piece of the Shadow Steed. Rob it from other lords.','',0,0,0,0,501301,1,0,'','',10,0),
(501302,'Dilu',11,1,4,4,0,'treasure_501302','treasure_501302','A treasure forged from 2 pieces.','1|100|1000',0,0,0,601,0,0,0,'','',300,0),
(5013021,'Dilu Mane',12,1,4,4,0,'piece_5013021','piece_5013021','A piece of the Dilu. Rob it from other lords.','',0,0,0,0,501302,1,0,'','',10,0),
(5013022,'Dilu Saddle',12,1,4,4,0,'piece_5013022','piece_5013022','A piece of the Dilu. Rob it from other lords.','',0,0,0,0,501302,1,0,'','',10,0),
(502301,'Art of War',11,2,3,3,0,'treasure_502301','treasure_502301','A treasure forged from 2 pieces.','1|100|1000',0,0,0,601,0,0,0,'','',300,0),
(5023011,'Art of War Volume I',12,2,3,3,0,'piece_5023011','piece_5023011','A piece of the Art of War. Rob it from other lords.','',0,0,0,0,502301,1,0,'','',10,0),
(5023012,'Art of War Volume II',12,2,3,3,0,'piece_5023012','piece_5023012','A piece of the Art of War. Rob it from other lords.','',0,0,0,0,502301,1,0,'','',10,0),
(502302,'Book of Changes',11,2,4,4,0,'treasure_502302','treasure_502302','A treasure forged from 2 pieces.','1|100|1000',0,0,0,601,0,0,0,'','',300,0),
(5023021,'Book of Changes Volume I',12,2,4,4,0,'piece_5023021','piece_5023021','A piece of the Book of Changes. Rob it from other lords.','',0,0,0,0,502302,1,0,'','',10,0),
(5023022,'Book of Changes Volume II',12,2,4,4,0,'piece_5023022','piece_5023022','A piece of the Book of Changes. Rob it from other lords.','',0,0,0,0,502302,1,0,'','',10,0),
(60005,'Truce Token',3,0,3,3,0,'item_60005','item_60005','Starts a truce: no one can rob you for a while.','',0,0,0,0,0,0,0,'','',0,0);
INSERT INTO sg_treasure VALUES
(501301,'5013011,5013012,5013013','',0,'','','',''),
(501302,'5013021,5013022','',0,'','','',''),
(502301,'5023011,5023012','',0,'','','',''),
(502302,'5023021,5023022','',0,'','','','');
INSERT INTO sg_code VALUES (1032,'Not enough pieces to combine.');
-- copies, trial tower, world boss (issue 18)
INSERT INTO sg_copy VALUES
(2,0,2,'Hulao Pass',9,'3,6,9','1|0|800','1|0|1500','1|0|3000','copy_2','head_4','copybg_2',1003),
(3,2,3,'Luoyang Ablaze',9,'3,6,9','1|0|1000','1|0|2000','1|0|4000','copy_3','head_3','copybg_3',0);
INSERT INTO sg_talk VALUES
('t1004',1003,0,0,999,0,'[HERO]','Hulao Pass at last. Lu Bu guards the gate.'),
('t1005',1003,1,1,0,2,'Lu Bu','None shall pass!');
INSERT INTO sg_elitecopy VALUES
(1,0,1,1,'Tiger Trap Pass','elite_1','head_3',2001),
(2,1,1,2,'Hulao Gate','elite_2','head_4',2002);
INSERT INTO sg_point VALUES
(2001,0,'Tiger Trap Pass','head_3',10,0,300,0,0,20,0,0,1,0,0,'5202|1,7004|1','',''),
(2002,0,'Hulao Gate','head_4',10,0,400,0,0,30,0,0,1,0,0,'5201|1','','');
INSERT INTO sg_activitycopy VALUES
(300001,3,'Money Tree','Strike the tree for copper.','activity_1'),
(300002,2,'EXP Trial','Beat the trial for EXP.','activity_2'),
(300003,1,'Soul Hunt','Hunt for hero souls.','activity_3');
INSERT INTO sg_tower VALUES
(1,'Bandit Gate','head_3',0,'',100,5,''),
(2,'Archer Tower','head_4',0,'1|5',120,6,''),
(3,'Iron Hall','head_61',0,'2|5000',140,7,''),
(4,'Wolf Den','head_3',0,'4|3',160,8,''),
(5,'Dragon Throne','head_2',1,'',300,20,'1|0|1000,3|1001|2'),
(6,'Cloud Stair','head_4',0,'1|8',200,10,''),
(7,'Thunder Peak','head_61',0,'',220,11,''),
(8,'Sky Bridge','head_3',0,'',240,12,''),
(9,'Star Hall','head_4',0,'',260,13,''),
(10,'Heaven Gate','head_2',1,'',500,40,'1|0|2000,3|1002|1');
INSERT INTO sg_army VALUES
(4101,'Tower Phantom',0,'0','','0');
-- arena, contest, camp battle, mine war (issue 14)
INSERT INTO sg_flying VALUES
(1,'Copper Mine',1,'100,7200,0,900001,3'),
(2,'Silver Mine',2,'150,7200,0,900002,3'),
(50005,'Gold Vein',3,'300,14400,0,900003,0');
INSERT INTO sg_code VALUES (11036,'NPC lineups cannot be viewed.');
