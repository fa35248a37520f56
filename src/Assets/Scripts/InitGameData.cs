/*
 * Loads the player's startup data when the game starts. init registers async handlers for four
 * server replies, then sends the user, squad, bag, notice and red-dot requests. Each handler
 * unregisters itself, copies its part of the reply onto the shared MainCore, and calls
 * checkInitOver, which counts the replies. When the fifth reply arrives, it reports role info to
 * TGameSDK, opens either the guided battle or the home screen, hides the loading view and destroys
 * this component.
 */
using SimpleJSON;
using System.Text;
using UnityEngine;

/**
 * 初始化游戏数据
 **/
public class InitGameData : MonoBehaviour {
	public MainCore _root;
    /// <summary>
    /// Matches the five callers of checkInitOver: the four socket handlers plus http_response.
    /// </summary>
    private int sendNums = 5;                   //发送请求个数
    private int receiverNums;                   //接收请求个数
    private JSONNode noticeListData;            //游戏公告数据
    private JSONNode redInfo;                   //红点信息

	public void init() {
        // Reset before any request goes out, so this round's replies are counted from zero.
        receiverNums = 0;
        // Registered before the requests below are sent, so each reply finds its handler.
        EventCenter.instance().asyn_add(this, "Php_13_1");      //背包
        EventCenter.instance().asyn_add(this, "Php_18_1");      //英雄
        EventCenter.instance().asyn_add(this, "Php_11_1");      //用户信息
        EventCenter.instance().asyn_add(this, "Php_11_4");      //红点信息
        get_user_info();
        get_squad_data();
        get_bag_data();
        noticeList();
        getRedInfo();
	}

	//请求背包数据
	public void get_bag_data() {
		JSONNode rd = new JSONClass();
		rd["code"] = "13-1";
        rd["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(rd, true);
	}

	//更新背包数据
	public void Php_13_1(EventData _v) {
		// The handler is removed first, so it runs only once.
		EventCenter.instance().remove(this, "Php_13_1");
		var _d = _v.Data as JSONNode;
        var _t = _d["content"]["items"] as JSONArray;
        var _bag = BagData.instance();
        _bag._root = _root;

        _bag.setItemInfoList(_d["content"]["iteminfolist"] as JSONArray);
        _root.BagDataInc = _bag;
        _bag.init(_t);
        checkInitOver();
	}

	//请求战队数据
	public void get_squad_data() {
		JSONNode rd = new JSONClass();
		rd["code"] = "18-1";
        rd["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(rd, true);
	}

	//更新战队数据
	public void Php_18_1(EventData _v) {
        EventCenter.instance().remove(this, "Php_18_1");
        var _d = (_v.Data as JSONNode)["content"];
        var _hero = HeroServiceDao.instance();
        _root.heroService = _hero;
        _hero.init(_root);
        JSONArray _herolist = _d["herolist"] as JSONArray;
        _root.heroService.initHeroList(_herolist);

        // Only the first pet entry is kept. An empty list leaves Petlist unchanged.
        if(0 < _d["petlist"].AsArray.Count)
        {
            _hero.Petlist = _d["petlist"][0];
        }

        // When herostarlist is absent, HeroFeedArray keeps its previous value.
        if(_d["herostarlist"] != null)
        {
            _root.HeroFeedArray = _d["herostarlist"] as JSONArray;
        }

        checkInitOver();
	}

    public void get_user_info()
    {
        JSONNode rd = new JSONClass();
        rd["code"] = "11-1";
        rd["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(rd, true);
    }

	//获取用户信息
	public void Php_11_1(EventData e) {
        EventCenter.instance().remove(this, "Php_11_1");
        JSONNode _data = (e.Data as JSONNode)["content"];
		_root.UserInfo = _data["userinfo"];
        _root.Modules = _data["modules"];
        // lastLevel starts out equal to the level in userinfo.
        _root.lastLevel = _data["userinfo"]["level"].AsInt;
        checkInitOver();
	}

    private void getRedInfo()
    {
        JSONNode _rd = new JSONClass();
        _rd["code"] = "11-4";
        _rd["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_rd, true);
    }

    public void Php_11_4(EventData e)
    {
        EventCenter.instance().remove(this, "Php_11_4");
        redInfo = (e.Data as JSONNode)["content"];
        _root.RedModeulesInfo = redInfo["update"];
        // Only the first online gift entry is stored.
        _root.OnlineGiftInfo = redInfo["onlinegiftlist"][0];
        _root.TeamFightInfo = redInfo["teamfightinfo"];
        _root.LoginDaysInfo = redInfo["logindaysinfo"];
        checkInitOver();
    }

    private void noticeList()
    {
        string _url = (string)_root.Config["MainServerURL"] + "public/notice?code=" + _root.NetDataPackInc.main_server_notice_list();
        _root.NetProxyInc.http_request(_url);
    }

    public void http_response(EventData _ED)
    {
        JSONNode _res = JSONNode.Parse(_ED.Data as string);
        int _code = _res["code"].AsInt;
        // A non-zero code shows a localized tip but still counts toward completion, so loading
        // finishes with noticeListData left null.
        if(_code == 0)
        {
            noticeListData = _res;
        }
        else
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_code));
        }
        checkInitOver();
    }

	//检查
	private void checkInitOver() {
        receiverNums++;
        // Equality makes the block below run once. Replies one to four only increment the counter,
        // and the fifth reply triggers it.
        if(receiverNums == sendNums)
        {
            StringBuilder _sb = new StringBuilder();
            // Produces key?value pairs joined by commas, e.g.
            // "ServerId?<AreaId>,RoleId?<id>,...,NewRole?1".
            _sb.Append("ServerId?");
            _sb.Append((string)_root.Config["AreaId"]);
            _sb.Append(",RoleId?");
            _sb.Append((string)_root.UserInfo["id"]);
            _sb.Append(",RoleName?");
            _sb.Append((string)_root.UserInfo["nickname"]);
            _sb.Append(",Grade?");
            _sb.Append((string)_root.UserInfo["level"]);
            _sb.Append(",ServerName?");
            _sb.Append((string)_root.Config["AreaName"]);
            _sb.Append(",NewRole?");
            _sb.Append(TGameSDK.isNewRole ? "1" : "0");
            TGameSDK.setUserInfo(_sb.ToString());
            // Cleared after the report, so later reports mark the role as not new.
            TGameSDK.isNewRole = false;

            // A level-one player goes straight into the guided battle request 17-2 (round 1, copy
            // 1, point 1001). On this path the home screen, the notices and the main music are not
            // started here.
            if(_root.UserInfo["level"].AsInt == 1)      //战斗（指引）
            {
                _root.isNewUserFight = true;
                C_BattleProxy _fightProxy = new C_BattleProxy();
                _root.MVCManagerInc.add_control("C_BattleProxy", _fightProxy);
                JSONNode _rd = new JSONClass();
                _rd["code"] = "17-2";
                _rd["round"].AsInt = 1;
                _rd["copy_id"] = "1";
                _rd["point_id"] = "1001";
                _rd["difficulty"] = "-1";
                _root.MVCManagerInc.send("C_BattleProxy", "get_data", _rd);
            }
            else
            {
                //关卡
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
                //公告
                if(noticeListData != null)
                {
                    C_Announce _announce = new C_Announce();
                    _root.MVCManagerInc.add_control("C_Announce", _announce);
                    _announce.Modeler.SetInfo(noticeListData);
                }
                //播放主界面背景音乐
                SceneConfig.instance().PlayMainAudio();
            }
            SceneConfig.instance().hide_loading();
            // Removes this component once startup is done, since it has no further use.
            Destroy(this);
        }
	}
}
