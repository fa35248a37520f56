/*
 * Keeps the player's owned heroes in memory, keyed by their server back id, and answers queries by
 * combining that cache with rows from the local SQLite tables sg_hero, sg_hero_forward, sg_skill,
 * sg_talent and sg_profit. Server hero lists enter through initHeroList or refreshHeroList. These
 * build Hero objects from template rows, overlay the server fields, and keep lineUplist and
 * roleHero in step with each hero's position. Position drives most filters: -1 is out of the
 * lineup, 0 marks the role hero, 0 to 5 go into lineUplist when loaded, and values above 5 are
 * returned by getJibanList. The shared instance needs init before use, because root and the
 * collections are only set there. Display methods return JSONClass nodes of strings whose text
 * carries color tags in square brackets.
 */
using System.Collections.Generic;
using SimpleJSON;
using System.Text;

/**
 * 英雄Dao
 **/
public class HeroServiceDao {
    /// <summary>
    /// Created lazily by instance(). It holds no data until init is called on it.
    /// </summary>
    public static HeroServiceDao ins;
    
    /// <summary>
    /// Supplies the database connection (ConnDBInc.DB), user info, language texts and the getData
    /// table lookups used throughout.
    /// </summary>
    private MainCore root;
    /// <summary>
    /// Keyed by the server back id (the "id" field of server data), not by the template id that
    /// getId returns, so one template can have several owned copies.
    /// </summary>
    private Dictionary<string, Hero> heroList;      //背包所有英雄
    /// <summary>
    /// Kept current by initHeroList and the update branch of refreshHeroList. getAllLineUpHeros
    /// hands out this same list object, so changes made by callers alter the stored lineup.
    /// </summary>
    private List<Hero> lineUplist;                  //已上阵英雄集合
    private List<Hero> jibanList;
    /// <summary>
    /// Set by initHeroList to the last loaded hero whose position is 0.
    /// </summary>
    private Hero roleHero;
    /// <summary>
    /// Only stored and returned through Petlist; nothing here reads it.
    /// </summary>
    private JSONNode petlist;
    
    public HeroServiceDao() {
    }

    /// <summary>
    /// Must run before any other method. It stores root and replaces all three collections, so
    /// calling it again drops every cached hero.
    /// </summary>
    public void init(MainCore _root) {
        root = _root;
        heroList = new Dictionary<string, Hero>();
        lineUplist = new List<Hero>();
        jibanList = new List<Hero>();
    }

    /// <summary>
    /// Creates the singleton without calling init; the caller must call init on it once.
    /// </summary>
    public static HeroServiceDao instance() {
        if (ins == null) {
            ins = new HeroServiceDao();
        }
        return ins;
    }

    public JSONNode Petlist
    {
        get 
        {
            return petlist;
        }

        set 
        {
            petlist = value;
        }
    }

    public Hero RoleHeroInfo
    {
        get
        {
            return roleHero;
        }

        set
        {
            roleHero = value;
        }
    }

    /// <summary>
    /// Applies the new level to every cached hero at position 0, not just to roleHero.
    /// </summary>
    public void RoleLevelUp(int _newLevel)
    {
        foreach (Hero _hero in heroList.Values)
        {
            if(_hero.getPosition() == 0)
            {
                _hero.setLevel(_newLevel);
            }
        }
    }

    /// <summary>
    /// Queries the template on every call, even when the back id is already cached; in that case
    /// the fresh template is dropped and the cached Hero is returned. For a new back id the
    /// template row must exist, because the final indexer needs the key.
    /// </summary>
    private Hero loadById(string _id, string _backId) {
        Hero _hero = LoadSampleById(_id);
        if (null != _hero && !heroList.ContainsKey(_backId)) {
            heroList.Add(_backId, _hero);
        }
        return heroList[_backId];
    }

    /**通过选择群里的英雄及模板英雄 */
    public Hero LoadSampleById(string _heroId) {
        // sqlIds turns a non-numeric id into NULL, and "id = NULL" matches no row, so such an id
        // yields null.
        string _sql = "SELECT * FROM sg_hero WHERE id = " + sqlIds(_heroId);
        SQLiteQuery _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
        Hero _hero = null;
        // Reads only the first matching row. Release runs whether or not a row was found.
        if (_sp.Step()) {
            _hero = new Hero();
            _hero.setData(_sp.GetOneData());
        }
        _sp.Release();
        _sp = null;
        return _hero;
    }

    /**获取背包内指定模板的英雄 */
    public List<Hero> getHerosByHeroId(string _heroId) {
        return getHerosByHeroId(_heroId, false);
    }

    /**获取背包内所有未上阵的英雄 */
    public List<Hero> getHerosByHeroId(string _heroId, bool _unlineup) {
        List<Hero> _herolist = new List<Hero>();
        foreach (Hero _hero in heroList.Values) {
            if (_heroId == _hero.getId()) {
                if (_unlineup) {
                    if (_hero.getPosition() == -1 && _hero.getForwardlevel() == 0 && _hero.getStrengthlevel() == 1) {
                        _herolist.Add(_hero);
                    }
                } else {
                    _herolist.Add(_hero);
                }
            }
        }
        return _herolist;
    }
    /**获取上阵英雄列表总战力*/
    public double getAllLineUpPower() {
        return 0;
    }
    /**获取背包所有的英雄*/
    public List<Hero> getAllHeros() {
        // Builds a new list, so callers may change it without touching the cache. The order
        // follows dictionary enumeration.
        List<Hero> _herolist = new List<Hero>();
        foreach (Hero _hero in heroList.Values) {
            _herolist.Add(_hero);
        }
        return _herolist;
    }

    /** 更新背包英雄(增删改后服务器返回的成功协议,这样的规则对于非协议的掉落也可以使用) */
    public void updateHeroList(JSONNode _data) {
        // Expects the array under the "herolist" key of the server message.
        refreshHeroList(_data["herolist"] as JSONArray);
    }
    /// <summary>
    /// Each entry carries an "action" of insert, update or delete plus its back id. Entries are
    /// applied in array order, and any other action is ignored.
    /// </summary>
    public void refreshHeroList(JSONArray list) {
        int _len = list.Count;
        Hero temp;
        string _s = string.Empty;
        string _id = string.Empty;
        for (int i = 0; i < _len; i++) {
            _id = list[i]["id"];
            _s = list[i]["action"];
            switch (_s) {
                case "insert":
                    // Wraps the single entry so initHeroList can be reused, which also files it
                    // into lineUplist or roleHero by its position.
                    JSONArray _tempArray = new JSONArray();
                    _tempArray.Add(list[i]);
                    initHeroList(_tempArray);
                    // Sets the "hero" entry of root.RedModeulesInfo to 1 after every insert.
                    root.RedModeulesInfo["hero"].AsInt = 1;
                    break;
                case "update":
                    // An update expects the back id to be cached already; the dictionary indexer
                    // throws otherwise.
                    temp = heroList[_id]; 
                    // The forward level is captured before setBackData overwrites it, so a rise
                    // can be detected afterwards.
                    int _flevel = temp.getForwardlevel();
                    temp.setBackData(list[i]);
                    int _position = temp.getPosition();
                    bool _inlineup = false;
                    // Scans lineUplist for this hero. A negative position removes it, and finding
                    // it marks it as already present in either case.
                    for (int k = 0; k < lineUplist.Count; k++)
                    {
                        if (lineUplist[k].getBackId() == _id)
                        {
                            if (_position < 0)
                            {
                                lineUplist.Remove(lineUplist[k]);
                            }
                            _inlineup = true;
                        }
                    }
                    // Only positions 1 to 5 are added here, so a hero moved to position 0 by an
                    // update is not added, unlike initHeroList, which accepts 0 to 5.
                    if(!_inlineup && 0 < _position && _position < 6)
                    {
                        lineUplist.Add(temp);
                    }

                    // A higher forward level reloads the sg_hero template through root.getData
                    // using the entry's hero_id; for example, going from forward level 1 to 2
                    // replaces the template data.
                    if (_flevel < temp.getForwardlevel()) {
                        var _data = root.getData("sg_hero", list[i]["hero_id"]);
                        temp.setData(_data);
                    }
                    break;
                case "delete":
                    // Delete only touches heroList; lineUplist and roleHero are not changed here.
                    heroList.Remove(_id);
                    break;
            }
        }
    }

    /**获取背包中有缘分的英雄*/
    public List<Hero> getJibanList() {
        List<Hero> _list = new List<Hero>();
        int _position = -1;
        foreach (Hero hero in heroList.Values) {
            _position = hero.getPosition();
            // Only positions above 5 are selected, e.g. 6; -1 and 0 to 5 are not. The result is
            // built from heroList each time, not taken from the jibanList field.
            if (5 < _position) {
                _list.Add(hero);
            }
        }
        return _list;
    }

    /**通过id查询英雄进阶表*/
    public JSONNode getHeroForwardData(string forwardId) {
        // Same pattern as LoadSampleById: the first sg_hero_forward row, or null.
        string _sql = "SELECT * FROM sg_hero_forward WHERE id = " + sqlIds(forwardId);
        SQLiteQuery _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
        JSONNode _jn = null;
        if (_sp.Step()) {
            _jn = _sp.GetOneData();
        }
        _sp.Release();
        return _jn;
    }

    /**获取上阵英雄列表*/
    public List<Hero> getAllLineUpHeros() {
        // Returns the stored list itself, not a copy.
        return lineUplist;
    }

    /**获取未上阵英雄列表*/
    public List<Hero> getAllUnLineUpHeros() {
        List<Hero> _all = new List<Hero>();
        int _lockon = -1;
        int _position = -1;
        foreach (Hero _hero in heroList.Values) {
            _lockon = _hero.getLockon();
            _position = _hero.getPosition();
            // Only position exactly -1 counts. The lock state is read but does not filter here.
            if (_position == -1) {
                _all.Add(_hero);
            }
        }
        return _all;
    }

    /**获取位置大于-1的英雄 */
    public List<Hero> getAllHerosPositionGreaterThanZero() {
        List<Hero> _all = new List<Hero>();
        int _position = -1;
        foreach (Hero _hero in heroList.Values) {
            _position = _hero.getPosition();
            // Any position from 0 upward passes, so the role hero at 0 and positions above 5 are
            // included. This list is the default team context for stat and bond calculations.
            if (-1 < _position) {
                _all.Add(_hero);
            }
        }
        return _all;
    }

    /**获取未上阵未锁定英雄列表,这段英雄用来作为材料的候选*/
    public List<Hero> getAllUnlockedHeros() {
        List<Hero> _all = new List<Hero>();
        int _lockon = -1;
        int _position = -1;
        foreach (Hero _hero in heroList.Values) {
            _lockon = _hero.getLockon();
            _position = _hero.getPosition();
            // Material candidates must be unlocked (lockon 0) and out of the lineup (position -1).
            if (_lockon == 0 && _position == -1) {
                _all.Add(_hero);
            }
        }
        return _all;
    }

    /**通过背包英雄id加载背包英雄*/
    public void initHeroList(JSONArray list) {
        JSONNode _item;
        Hero _hero;
        int _len = list.Count;
        for (int i = 0; i < _len; i++) {
            _item = list[i];
            // hero_id selects the template row, and id is the cache key.
            _hero = loadById(_item["hero_id"], _item["id"]);
            _hero.setBackData(_item);
            // Positions 0 through 5 join lineUplist, so the role hero at 0 is in the lineup list
            // too.
            if (-1 < _hero.getPosition() && _hero.getPosition() < 6)
            {
                lineUplist.Add(_hero);
            }
            // The position-0 hero takes the player's nickname and becomes roleHero; if several
            // entries have position 0, the last one wins.
            if (_hero.getPosition() == 0) {
                _hero.setName(root.UserInfo["nickname"]);
                roleHero = _hero;
            }
        }
    }

    /// <summary>
    /// Candidates exclude the hero being strengthened (strengthId is a back id), locked heroes and
    /// lineup heroes. Auto mode accepts colors below 4 and manual mode below 5, so a color 4 hero
    /// is offered only manually. Returns null, not an empty list, when nothing qualifies.
    /// </summary>
    public List<Hero> getStrengthAddedHeros(string strengthId, bool auto) {
        List<Hero> _all = new List<Hero>();
        //这段英雄用来作为材料的候选
        int _position = -1;
        foreach (Hero _hero in heroList.Values) {
            _position = _hero.getPosition();
            if (auto) {
                if (_hero.getLockon() == 0 && _hero.getColor() < 4 && _position == -1 && _hero.getBackId() != strengthId) {
                    _all.Add(_hero);
                }
            } else {
                if (_hero.getLockon() == 0 && _hero.getColor() < 5 && _position == -1 && _hero.getBackId() != strengthId) {
                    _all.Add(_hero);
                }
            }

        }
        if (_all.Count == 0) {
            return null;
        } else {
            return _all;
        }
    }

    /**通过英雄Id获取英雄*/
    public Hero loadDataByBackId(string _backId) {
        // Returns null for an unknown back id.
        if (heroList.ContainsKey(_backId)) {
            return heroList[_backId];
        } else {
            return null;
        }
    }

    /// <summary>
    /// Matches on template id and returns the first hero in enumeration order whose position is 0
    /// or more, or null if there is none.
    /// </summary>
    public Hero getLineupHeroBySampleId(string idStr) {
        foreach (Hero _hero in heroList.Values) {
            if (idStr == _hero.getId()) {
                if (-1 < _hero.getPosition()) {
                    return _hero;
                }
            }
        }
        return null;
    }

    /**获取英雄表中英雄的属性*/
    public JSONNode getHeroInfoByBackId(Hero hero) {
        // Uses every hero at position 0 or above as the team context for stats and bonds.
        return getHeroInfoByBackId(hero, getAllHerosPositionGreaterThanZero());
    }

    /**获取英雄表中英雄的属性*/
    public JSONNode getHeroInfoByBackId(Hero hero,List<Hero> heros) {
        // A null hero gives null; otherwise every value is written as a string.
        if (hero != null) {
            JSONNode _dic = new JSONClass();
            _dic["heroname"] = hero.getName();
            _dic["heroid"] = hero.getBackId();
            _dic["heroquality"] = hero.getQuality() + "";
            _dic["herolv"] = hero.getForwardlevel() + "";
            _dic["herostrengthlv"] = hero.getStrengthlevel() + "";
            _dic["herointro"] = hero.getIntro() + "";
            _dic["position"] = hero.getPosition() + "";
            _dic["stars"] = hero.getStars() + "";

            _dic["forwardLv"] = hero.getForwardlevel() + "";                    //英雄进阶
            float _command = hero.getCommand();
            float _force = hero.getForce();
            float _wisdom = hero.getWisdom();
            // Each attribute is the stored value divided by 100, plus destiny and dress bonuses
            // from HeroUtil at fixed indices per attribute. For example, a command of 1250 with no
            // bonuses gives "12.5".
            _dic["command"] = (_command / 100f + HeroUtil.getDestinyAdds(hero.getDestinydata(), 6) + HeroUtil.getDressAdds(hero.getDressdata(), 4)) + "";
            _dic["force"] = (_force / 100f + HeroUtil.getDestinyAdds(hero.getDestinydata(), 7) + HeroUtil.getDressAdds(hero.getDressdata(), 5)) + "";
            _dic["wisdom"] = (_wisdom / 100f + HeroUtil.getDestinyAdds(hero.getDestinydata(), 8) + HeroUtil.getDressAdds(hero.getDressdata(), 6))+ "";
            // Health, attack and both defenses come from HeroUtil with the team list, so one hero
            // can show different values in a different team context.
            _dic["heath"] = HeroUtil.caculate_hp(hero, heros).ToString();
            _dic["attack"] = HeroUtil.caculate_atk(hero, heros).ToString();
            _dic["physicaldefense"] = HeroUtil.caculate_def(hero, heros).ToString();
            _dic["magicaldefense"] = HeroUtil.caculateMagicDef(hero, heros).ToString();

            // Skill name and intro are set only when the skill row exists; otherwise those keys
            // stay absent.
            var _sql = "SELECT * FROM sg_skill WHERE id = " + sqlIds(hero.getNormalskill());
            SQLiteQuery _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
            if(_sp.Step())
            {
                _dic["normalskillname"] = _sp.GetString("name");
                _dic["normalskillintro"] = _sp.GetString("intro");
            }
            _sp.Release();
            _sql = "SELECT * FROM sg_skill WHERE id = " + sqlIds(hero.getAngryskill());
            _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
            if (_sp.Step()) {
                _dic["angryskillname"] = _sp.GetString("name");
                _dic["angryskillintro"] = _sp.GetString("intro");
            }
            _sp.Release();

            string _talent = string.Empty;
            //我的洞察力天赋
            string _talentStep = hero.getTalentstep();
            if (string.Empty != _talentStep) {
                var _talents = _talentStep.Split(',');
                string _s = string.Empty;
                for (int i = 0; i < _talents.Length; i++) {
                    var _da = _talents[i].Split('|');
                    _sql = "SELECT * FROM sg_talent WHERE id = " + sqlIds(_da[2]);
                    _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
                    if (_sp.Step()) {
                        _s = getTalentCondtion(_da, hero);
                        // An empty condition string means the requirement is met, so the talent is
                        // shown in the first color. Otherwise the unmet requirement text sits
                        // between name and intro, in the second color.
                        if(string.Empty == _s)
                        {
                            _talent += "[00ff00]" + _sp.GetString("name");
                            _talent += "  [ffffff]" +_sp.GetString("intro") + "\n";
                        }
                        else
                        {
                            _talent += "[718caf]" + _sp.GetString("name");
                            _talent += _s;
                            _talent += "[718caf]" + _sp.GetString("intro") + "\n";
                        }
                    }
                    _sp.Release();
                }
            }
            // When no talent row matched, the text for language code 10035 is shown instead.
            if(string.Empty == _talent)
            {
                _talent += root.getLanguageByCode(10035);
            }
            _dic["talent"] = _talent;

            //人物佩戴符灵缘分
            StringBuilder _jiban = new StringBuilder(string.Empty);
            string _profitIds = hero.getProfitIds();
            // Bond ids arrive as a comma list placed inside IN(...), and rows come back in
            // descending id order.
            _sql = "SELECT * FROM sg_profit WHERE id IN(" + sqlIds(_profitIds) + ") ORDER BY id desc";
            _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
            while (_sp.Step()) {
                string condition = _sp.GetString("condition");
                var conArray = condition.Split(',');
                int _condNum = 0;
                for (int k = 0; k < conArray.Length; k++) {
                    var cons2 = conArray[k].Split('|');
                    _condNum += isJiBan(cons2, heros, hero);
                }
                // A bond is active only when every comma-separated condition scores 1 in isJiBan.
                // For example, "1|12,2|300" needs a team hero with profit 12 and item 300 on this
                // hero, giving 2 of 2.
                if (_condNum == conArray.Length) {
                    _jiban.Append("[ffffff]");
                    _jiban.Append(_sp.GetString("name"));
                    _jiban.Append(" [ffffff]");
                    _jiban.Append(_sp.GetString("intro"));
                    _jiban.Append("\n");
                } else {
                    _jiban.Append("[718caf]");
                    _jiban.Append(_sp.GetString("name"));
                    _jiban.Append(" ");
                    _jiban.Append(_sp.GetString("intro"));
                    _jiban.Append("\n");
                }
            }
            _sp.Release();
            _dic["jiban"] = _jiban.ToString();
            return _dic;
        }
        return null;
    }

    /**获取装备套装的属性*/
    public JSONNode getSuitEquipProperty(Goods equip) {
        if (null != equip) {
            JSONNode info = new JSONClass();
            var _suitData = root.getData("sg_suit", equip.getSuit_id()+"");
            // A missing suit row gives null.
            if (null == _suitData) {
                return null;
            }
            info["title"] = _suitData["name"];
            string suitids = _suitData["item_ids"];
            // item_ids must hold at least four comma-separated ids, since the loops index slots 0
            // to 3.
            string[] cgs = suitids.Split(',');
            var bounsData1 = _suitData["abilitydata2"];
            var bounsData2 = _suitData["abilitydata3"];
            var bounsData3 = _suitData["abilitydata4"];

            info["suitids"] = suitids;
            int haveSuitNum = 0;
            int[] flag = new int[4] { 0, 0, 0, 0 };
            // A hero id above 0 means the item is worn. The wearer is found by template id among
            // heroes at position 0 or above, and that lookup must find a hero. Each of the
            // wearer's equipment entries is matched against the four slots, and each entry counts
            // at most one slot.
            if (0 < equip.getHeroId()) {
                Hero _hero = getLineupHeroBySampleId(equip.getHeroId() + "");
                var arr = _hero.getEquipdata();
                int _equipNum = arr.Count;
                for (int i = 0; i < _equipNum; i++) {
                    for (int k = 0; k < 4; k++) {
                        if (int.Parse(cgs[k]) == arr[i][0].AsInt) {
                            haveSuitNum++;
                            flag[k] = 1;
                            break;
                        }
                    }
                }
            } else {
                // Unworn equipment counts only itself, so haveSuitNum is 0 or 1 here.
                string equipIdStr = equip.getItemId() + "";
                for (int i = 0; i < 4; i++) {
                    if (cgs[i] == equipIdStr) {
                        haveSuitNum++;
                        flag[i] = 1;
                        break;
                    }
                }
            }
            // Builds a mask of missing slots, with slot i at bit i+1 and bit 0 unused. For
            // example, owning slots 0 and 2 leaves slots 1 and 3 missing, giving 4 + 16 = 20; a
            // full set gives 0.
            int b = 0;
            for (int i = 0; i < 4; i++) {
                if (flag[i] == 1) {
                    b |= 0;
                } else {
                    b |= (1 << (i + 1));
                }
            }
            info["actived"] = b + "";
            info["hasEquipNum"] = haveSuitNum + "";

            // Each bonus string is indexed as [pair][type, value]. The first two tiers format two
            // pairs each and the third formats four, each prefixed by language texts 10036 to
            // 10038.
            var _bouns = StringUtil.str2Array(bounsData1);
            info["bouns1"] = string.Format(root.getLanguageByCode(10036) + "： {0}：+{1}    {2}：+{3}",
                HeroUtil.getBounsNameByType(int.Parse(_bouns[0][0])), int.Parse(_bouns[0][1]), HeroUtil.getBounsNameByType(int.Parse(_bouns[1][0])), int.Parse(_bouns[1][1]));
            _bouns = StringUtil.str2Array(bounsData2);
            info["bouns2"] = string.Format(root.getLanguageByCode(10037) + "： {0}：+{1}    {2}：+{3}",
                HeroUtil.getBounsNameByType(int.Parse(_bouns[0][0])), int.Parse(_bouns[0][1]), HeroUtil.getBounsNameByType(int.Parse(_bouns[1][0])), int.Parse(_bouns[1][1]));
            _bouns = StringUtil.str2Array(bounsData3);
            info["bouns3"] = string.Format(root.getLanguageByCode(10038) + "： {0}：+{1}    {2}：+{3}\n                              {4}：+{5}    {6}：+{7}",
                HeroUtil.getBounsNameByType(int.Parse(_bouns[0][0])), int.Parse(_bouns[0][1]), HeroUtil.getBounsNameByType(int.Parse(_bouns[1][0])), int.Parse(_bouns[1][1]), HeroUtil.getBounsNameByType(int.Parse(_bouns[2][0])), int.Parse(_bouns[2][1]),
                HeroUtil.getBounsNameByType(int.Parse(_bouns[3][0])), int.Parse(_bouns[3][1]));
            return info;
        }
        return null;
    }

    public Dictionary<string, JSONNode> getHeroJibanText(Hero h) {
        return getHeroJibanText(h, getAllHerosPositionGreaterThanZero());
    }

    /**人物佩戴符灵缘分*/
    public Dictionary<string, JSONNode> getHeroJibanText(Hero h,List<Hero> herosPositionGreaterThanZero) {
        Dictionary<string, JSONNode> _list = new Dictionary<string, JSONNode>();
        string[] conArray;
        string _profitIds = h.getProfitIds();
        string _sql = "SELECT * FROM sg_profit WHERE id IN(" + sqlIds(_profitIds) + ") ORDER BY id desc";
        SQLiteQuery _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
        while (_sp.Step()) {
            string condition = _sp.GetString("condition");
            conArray = condition.Split(',');
            int _condNum = 0;
            for (int k = 0; k < conArray.Length; k++) {
                var cons2 = conArray[k].Split('|');
                _condNum += isJiBan(cons2, herosPositionGreaterThanZero, h);
            }
            JSONNode _conJn = new JSONClass();
            if (_condNum == conArray.Length) {
                _conJn["intro"] = string.Format("{0}{1}", "[FFFFFF]", _sp.GetString("intro"));
                _conJn["active"] = true.ToString();
            } else {
                _conJn["intro"] = string.Format("{0}{1}", "[9C9C9C]", _sp.GetString("intro"));
                _conJn["active"] = false.ToString();
            }
            _list.Add(_sp.GetString("name"),_conJn);
        }
        _sp.Release();
        return _list;
    }
    
    /// <summary>
    /// Condition fields are [0] type and [1] required level. Type 2 checks the forward level and
    /// type 1 the strength level; a met requirement or any other type gives an empty string. An
    /// unmet one gives a colored note with $X$ replaced by the level; for example, type 1 level 5
    /// at strength level 3 gives text 10040 with 5.
    /// </summary>
    private string getTalentCondtion(string[] condtions,Hero hero) {
        int type = int.Parse(condtions[0]);
        int level = int.Parse(condtions[1]);
        if(type == 2) {
            if(hero.getForwardlevel() >= level) {
                return string.Empty;
            }
            return "  [FFC125](" + root.getLanguageByCode(10039).Replace("$X$",level + string.Empty) + ")";
        }
        if(type == 1) {
            if(hero.getStrengthlevel() >= level) {
                return string.Empty;
            }
            return "  [FFC125](" + root.getLanguageByCode(10040).Replace("$X$",level + string.Empty) + ")";
        }
        return string.Empty;
    }

    /**获取阵容中英雄的详细信息*/
    public JSONNode getHeroInfoById(string _id) {
        // Expects a cached back id. The team context is every hero at position 0 or above.
        List<Hero> herosPositionGreaterThanZero = getAllHerosPositionGreaterThanZero();
        JSONNode _dic = new JSONClass();
        Hero _hero = loadDataByBackId(_id);
        _dic["HP"] = HeroUtil.caculate_hp(_hero, herosPositionGreaterThanZero).ToString();
        _dic["ATK"] = HeroUtil.caculate_atk(_hero, herosPositionGreaterThanZero).ToString();
        _dic["PHYADEF"] = HeroUtil.caculate_def(_hero, herosPositionGreaterThanZero).ToString();
        _dic["MAGICDEF"] = HeroUtil.caculateMagicDef(_hero, herosPositionGreaterThanZero).ToString();
        _dic["quality"] = _hero.getQuality()+"";
        _dic["forwardlevel"] = _hero.getForwardlevel() + "";
        _dic["strengthlevel"] = _hero.getStrengthlevel() + "";
        _dic["name"] = _hero.getName()+"";
        _dic["stars"] = _hero.getStars() + "";

        string _profitIds = _hero.getProfitIds();
        // Holds only bond names, colored by state, built by getProfitsInfo.
        _dic["jiban"] = getProfitsInfo(_profitIds, herosPositionGreaterThanZero, _hero);
        // These JSON nodes are stored as they are, not turned into strings.
        _dic["equipdata"] = _hero.getEquipdata();
        _dic["dressdata"] = _hero.getDressdata();
        _dic["treasuredata"] = _hero.getTreasuredata();
        _dic["fightsouldata"] = _hero.getFightsouldata();
        return _dic;
    }

    /// <summary>
    /// Builds "name , name": active bonds take the getTextColorByStars(1) color and inactive ones
    /// the fixed gray tag.
    /// </summary>
    public string getProfitsInfo(string _ids,List<Hero> _heros,Hero _curhero) {
        string _ret = string.Empty;
        string _sql = "SELECT * FROM sg_profit WHERE id IN(" + sqlIds(_ids) + ") ORDER BY id desc";
        SQLiteQuery _sp = new SQLiteQuery(root.ConnDBInc.DB, _sql);
        while (_sp.Step()) {
            string condition = _sp.GetString("condition");
            var conArray = condition.Split(',');
            int _condNum = 0;
            for (int k = 0; k < conArray.Length; k++) {
                var cons2 = conArray[k].Split('|');
                _condNum += isJiBan(cons2,_heros,_curhero);
            }
            if (_condNum == conArray.Length) {
                _ret += root.getTextColorByStars(1) + _sp.GetString("name") + " , ";
            } else {
                _ret += "[718caf]" + _sp.GetString("name") + " , ";
            }
        }
        // Strips the trailing three-character " , ", so "A , B , " becomes "A , B". With no rows
        // the result stays empty.
        if (_ret.Length >= 3) {
            _ret = _ret.Remove(_ret.Length - 3);
        }
        _sp.Release();
        return _ret;
    }

    //cons2 1表示阵容中出现某个id的英雄；2表示可能出现某个装备或宝物符灵或没有
    public int isJiBan(string[] cons2,List<Hero> _heros,Hero _curhero) {
        switch (cons2[0]) {
            case "1":
                // Type 1 with value "0" always holds. Otherwise some hero in the team list must
                // have that profit value.
                if ("0" == cons2[1]) {
                    return 1;
                } else {
                    for (int j = 0; j < _heros.Count; j++) {
                        if (_heros[j].getHeroprofit().ToString() == cons2[1]) {
                            return 1;
                        }
                    }
                }
            break;
            case "2":
                // Type 2 holds when the value equals the first field of any treasure entry, or
                // failing that of any equipment entry, on the current hero only.
                if(null != _curhero.getTreasuredata())
                {
                    var _arr = _curhero.getTreasuredata().AsArray;
                    int _len = _arr.Count;
                    for (int i = 0; i < _len; i++)
                    {
                        if (cons2[1].Equals((string)_arr[i][0]))
                        {
                            return 1;
                        }
                    }
                }
                if (null != _curhero.getEquipdata()) {
                    var _arr = _curhero.getEquipdata().AsArray ;
                    int _len = _arr.Count;
                    for (int i = 0; i < _len; i++) {
                        if (cons2[1].Equals((string)_arr[i][0])) {
                            return 1;
                        }
                    }
                }
            break;
        }
        return 0;
    }

    /**只允许数字id(及逗号分隔的id列表)拼入SQL*/
    private static string sqlIds(object _value) {
        string _s = System.Convert.ToString(_value);
        foreach (char _c in _s) {
            if ((_c < '0' || _c > '9') && _c != ',' && _c != '-' && _c != ' ') {
                return "NULL";
            }
        }
        return _s;
    }
}
