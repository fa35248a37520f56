/*
 * Central Unity component that wires the game together. Awake hands scene objects to SceneConfig
 * and creates the packet builder, MVC manager and log, and Start launches the first state. Event,
 * HTTP, file and socket callbacks are forwarded to the current state object SM, which create_sm
 * replaces. It also reads texts and rows from the SQLite data, merges server purse updates into
 * UserInfo with level-up handling, animates a stack of floating notice labels, and raises tip
 * panels. A once-per-second timer turns a disconnect flag into a single disconnect tip.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;

public class MainCore : MonoBehaviour
{
	public ConnDB ConnDBInc;
    public NetProxy NetProxyInc;
    public SimpleJSON.JSONNode Config;
	
	//MVC配置文件
    public SimpleJSON.JSONNode MVCConfig;
	
	//消息包处理文件
    public NetDataPack NetDataPackInc;
	
	//MVC管理器
    public MVCManager MVCManagerInc;
	
	//日志输出
    public Log LogInc;
	
	//UI主组件
    public Transform Model;
    public Transform NGUIRoot;

	//加载图 勿动
	public Transform LoadingMc;

	//下载提示图 勿动
	public Transform DownloadingMc;

	//系统提示 勿动
	public Transform SystemTipsMc;



	//公告框 Notice.prefab
    public Transform NoticeMC;

    //公告界面
    public Transform NoticePanel;
	
	//背景音乐控件 接入背景音乐
    public AudioSource Audio;

    //按钮点击音效
    public AudioClip ButtonClickAudio;
    /// <summary>
    /// Set by socket_disconnect, cleared by socket_connected and by checkReconnect once it shows
    /// the tip.
    /// </summary>
    private bool is_should_reconnect;
    #region [ .状态类. ]
    /// <summary>
    /// Current state object; it stays null until Start runs create_sm, and every forwarding method
    /// calls into it.
    /// </summary>
    public StateBase SM;

    #endregion

    #region [ .数据类. ]
    public SimpleJSON.JSONNode UserInfo;

    public SimpleJSON.JSONNode GuildInfo;

    public HeroServiceDao heroService;

    public BagData BagDataInc;

    #endregion

    public SimpleJSON.JSONNode Modules;
    public SimpleJSON.JSONNode RedModeulesInfo;
    public SimpleJSON.JSONNode OnlineGiftInfo;

    /// <summary>
    /// Level seen by the last RefreshPurse; a different incoming level triggers level-up handling.
    /// </summary>
    public int lastLevel;

    public bool isNewUserFight;

    public SimpleJSON.JSONNode TeamFightInfo;
    public SimpleJSON.JSONNode LoginDaysInfo;

    public SimpleJSON.JSONArray HeroFeedArray;

    public bool isDownloadDb;

    /// <summary>
    /// True while notices are being shown, moved or waiting for removal; while set, a second
    /// display cycle cannot start.
    /// </summary>
    private bool isFly;
    /// <summary>
    /// Layout values for UpdatePosition: base height, row spacing, and the number of rows before
    /// the stack is shifted up.
    /// </summary>
    private float offY=100;
    private float hight=40;
    private int moveNum = 3;

    private System.Collections.Generic.List<string> noticeList;
    private System.Collections.Generic.List<UILabel> showList;

    /// <summary>
    /// Passed to SpringPanel.Begin for every notice label.
    /// </summary>
    public int speed =50;


    /// <summary>
    /// Must run before show_heropropertychange, because it creates the notice lists. GuildInfo gets
    /// empty teaminfo and teammemberinfo objects, and InitGameData is added by type name and given
    /// this root before its init runs.
    /// </summary>
    public void init() 
    {
        showList = new System.Collections.Generic.List<UILabel>();
        noticeList = new System.Collections.Generic.List<string>();
        GuildInfo = new JSONClass();
        GuildInfo["teaminfo"] = new JSONClass();
        GuildInfo["teammemberinfo"] = new JSONClass();
        isNewUserFight = false;
        SceneConfig.instance().show_loading();
        InitGameData initData = gameObject.AddComponent("InitGameData") as InitGameData;
        initData._root = this;
        initData.init();
        BuglyAgent.ConfigDebugMode(true);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
        
    }

	
	//单机不要动~
    public virtual void Awake()
    {
        // Cleared before checkReconnect starts polling further down.
        is_should_reconnect = false;
        addEventListener();
        
		//接入GameSDK配置
        SceneConfig.instance().Model = this.Model;
        SceneConfig.instance().NGUIRoot = this.NGUIRoot;
		SceneConfig.instance().LoadingMc = this.LoadingMc;
		SceneConfig.instance().DownloadingMc = this.DownloadingMc;
		SceneConfig.instance().SystemTipsMc = this.SystemTipsMc;
		SceneConfig.instance().MainAudio = this.Audio;
        SceneConfig.instance().ButtonClickAudio = this.ButtonClickAudio;
        SceneConfig.instance()._root = this;
		
		// NetDataPack reads Config through this root at call time, so Config can be filled after
		// this point.
		NetDataPackInc = new NetDataPack(this);
        MVCManagerInc = new MVCManager();
        MVCManagerInc._root = this;
        LogInc = new Log();
        LogInc._root = this;
        UserInfo = new JSONClass();
        HeroFeedArray = new JSONArray();
        // Runs checkReconnect at once and then every second.
        InvokeRepeating("checkReconnect", 0, 1);
		
    }

    public void addEventListener()
    {
        EventCenter.instance().add(this, "event_in");
        EventCenter.instance().add(this, "http_response");
        EventCenter.instance().add(this, "file_response");
    }

    public virtual void Start()
    {
        //启动状态管理
        create_sm(typeof(StateStart));    
    }

    public virtual void log(System.Object o)
    {		
		LogInc.add(o);
    }

    public virtual void http_response(EventData eventData)
    {
        SM.http_response(eventData);
    }

    public virtual void file_response(EventData eventData)
    {
        SM.file_response(eventData);
    }

    public virtual void socket_connected()
    {
        is_should_reconnect = false;
        SM.socket_connected();
    }
    public virtual void socket_disconnect()
    {
        Debug.Log("您已经断线了，请重新连接！");
        is_should_reconnect = true;
        SM.socket_disconnect();
    }

    public virtual void socket_in(string head, string data)
    {
        SM.socket_in(head, data);
    }

    public virtual bool json_is_null(SimpleJSON.JSONNode jsonData)
    {
        // True only for a JSONData leaf whose serialized text is the quoted word null; a
        // JSONClass, an array or any other value gives false.
        if (jsonData.GetType().Name == "JSONData" && jsonData.ToString() == "\"null\"")
        {
            return true;
        }
        return false;
    }

    public JSONNode getData(string _tableName, string _id)
    {
        
        // The id is bound as a parameter, while the table name goes into the SQL text.
        string sql = string.Format("{0}{1}{2}", "SELECT * FROM ", _tableName, " WHERE id = ?");
        JSONNode node = null;
        SQLiteQuery query = new SQLiteQuery(ConnDB.ins.DB,sql);
        query.Bind(_id);
        // Only the first matching row is read, and no match returns null; the query is released in
        // both cases.
        if (query.Step())
        {
            node = query.GetOneData();
        }
        query.Release();
        query = null;
        return node;
    }

    /// <summary>
    /// 刷新玩家信息跟升级检测
    /// </summary>
    public void RefreshPurse(SimpleJSON.JSONNode purse) 
    {
        // Null, the null-text value and the empty string are ignored.
        if (purse != null && !this.json_is_null(purse) && purse != string.Empty)
        {
            StringUtil.updateJsonNode(purse as JSONClass, UserInfo);
            EventCenter.instance().asyn_send(this, "RefreshUserInfo", UserInfo);
            
            //检测升级
            int level = purse["level"].AsInt;
            // Any change, including a drop, runs this branch; checkNewSystem gets the new and old
            // levels before lastLevel is overwritten.
            if (level != lastLevel)
            {
                // maxexp comes from the next level's row, e.g. level 5 reads getLevelData(2, 6).
                UserInfo["maxexp"] = M_PeopleInfo.getLevelData(2, level + 1).ToString();
                C_LevelUp ctrl = new C_LevelUp();
                MVCManagerInc.add_control("C_LevelUp", ctrl);
                SceneConfig.instance().checkNewSystem(level, lastLevel);
                lastLevel = level;

                heroService.RoleLevelUp(level);
            }
            
        }
    }

    /// <summary>
    /// 根据英雄星数获取文字颜色
    /// </summary>
    public string getTextColorByStars(int stars) 
    {
        // Valid stars are 0 to 7, and any other value throws IndexOutOfRangeException; values are
        // NGUI colour tags, e.g. 3 gives "[00ff00]" and 0 gives an empty string.
        string[] arr = new string[8] { "", "[ffffff]", "[ffffff]", "[00ff00]", "[00c8ff]", "[ff00ff]", "[ff6400]", "[ff0000]" };
        return arr[stars];
    }

    public string getHeroIconBgSpriteByStars(int stars)
    {
        // Same 0 to 7 range; stars 0 to 2 give an empty name and 5 to 7 share z_ban2.
        string[] arr = new string[8] { "", "", "", "z_ban3_02", "z_ban3_01", "z_ban2", "z_ban2", "z_ban2" };
        return arr[stars];
    }

    public void show_heropropertychange(string tips)
    {
        noticeList.Add(tips);
        // A new cycle starts only when none is running; otherwise the tip waits in the queue.
        if (!isFly)
        {
            isFly = true;
            showNotice();
        }
    }

    /// <summary>
    /// Creates one label per call and calls itself again after 0.01 s until the queue is empty,
    /// then schedules UpdatePosition once.
    /// </summary>
    private void showNotice() 
    {
        if (noticeList.Count > 0)
        {
            Transform hpMc = Instantiate(NoticeMC) as Transform;
            hpMc.parent = NoticePanel;
            hpMc.localPosition = new Vector3(0, 0, 0);
            hpMc.localScale = new Vector3(1, 1, 1);
            hpMc.GetComponent<UILabel>().text = noticeList[0];
            noticeList.RemoveAt(0);
            showList.Add(hpMc.GetComponent<UILabel>());
            Invoke("showNotice", 0.01f);
        }
        else 
        {
            if (isFly) 
            {
                Invoke("UpdatePosition", 0.01f);
            }
        }
    }

    private void UpdatePosition() 
    {
        float y = 0;
        // With up to 3 labels the top one sits at 100; each extra label lifts the stack by 20, so
        // 5 labels give y = 140 and targets 140, 100, 60, 20 and -20.
        if (showList.Count <= moveNum)
        {
            y = offY;
        }
        else
        {
            y = ((showList.Count - moveNum) / 2.0F) * hight + offY;
        }

        UILabel mc = null;
        for (int i = 0; i < showList.Count; i++) 
        {
            mc = showList[i];
            SpringPanel.Begin(mc.gameObject, new Vector3(0, (y - i * hight), 0), speed);
        }
        // Labels stay on screen for 2 s after the move starts.
        Invoke("DestroyNotices", 2.0f);
    }


    private void DestroyNotices() 
    {
        
        // Destroys every shown label, clears both lists and resets isFly so the next tip starts a
        // new cycle.
        if (isFly)
        {
            foreach (UILabel mc in showList)
            {
                mc.transform.parent = null;
                Destroy(mc.gameObject);
            }
            showList.Clear();
            noticeList.Clear();
            isFly = false;
        }
    }

    /// <summary>
    /// 获取语言包
    /// </summary>
    public string getLanguageByCode(int _code)
    {
        // Looks up content by numeric code; a missing code yields the text of code 10025 followed
        // by the number, e.g. a missing 500 gives that text plus "500".
        string sql = "SELECT * FROM sg_code WHERE code = " + _code;
        string txt = string.Empty;
        SQLiteQuery query = new SQLiteQuery(ConnDBInc.DB, sql);
        if (query.Step())
        {
            txt = query.GetString("content");
        }
        else 
        {
            txt = this.getLanguageByCode(10025)+_code;
        }
        query.Release();
        query = null;
        return txt;
    }

	
	//增加状态机
    public virtual void create_sm(Type _SMType)
    {
        // The old state's GameObject is destroyed at once so only one state exists. The new state
        // is a child GameObject named after the type, gets this object as parent and root, then
        // runs create and run in that order.
        if (SM != null)
        {
            DestroyImmediate(SM.gameObject);
        }
        GameObject state_object = new GameObject(_SMType.Name);
        state_object.transform.parent = this.gameObject.transform;
        SM = state_object.AddComponent(_SMType) as StateBase;
        SM._parent = this;
        SM._root = this;
        SM.create();
        SM.run();
    }

    public virtual void wait_frame_end()
    {
        StartCoroutine(wait_frames_callback_yield());
    }

    public virtual IEnumerator wait_frames_callback_yield()
    {
        yield return new WaitForEndOfFrame();
        // SM is read only after the frame ends, so if the state changed in the meantime the new
        // state gets the callback; wait_second_yield behaves the same way.
        SM.on_wait_frame_end_callback();
    }

    public virtual void wait_second(float _SecNum)
    {
        StartCoroutine(wait_second_yield(_SecNum));
    }

    public virtual IEnumerator wait_second_yield(float _SecNum)
    {
        yield return new WaitForSeconds(_SecNum);
        SM.on_wait_second_callback();
    }

    public virtual void event_in(EventData _ED)
    {
        SM.event_in(_ED);
    }

    public virtual void send(string _FunctionName)
    {
        this.send(_FunctionName, null);
    }

    public virtual void send(string _FunctionName, System.Object _Data)
    {
        // With DontRequireReceiver, a method the state lacks is ignored without an error.
        SM.SendMessage(_FunctionName, _Data, SendMessageOptions.DontRequireReceiver);
    }
    //掉线的话，每秒检测并弹出断线提示
    public void checkReconnect() 
    {
        if (is_should_reconnect)
        {
            // The flag is cleared before showing the tip, so each disconnect shows it once; a
            // socket_connected within the same second clears the flag and no tip appears.
            is_should_reconnect = false;
            showDisconnect();
        }
    }

    public void showDisconnect() 
    {
        string tips = "[B03030]" + this.getLanguageByCode(10026);
        creatTipsPanel(tips, M_CommonTipsPanel.PanelType.Offine);
    }

    public void showReLoginDisconnect()
    {
		// Clearing IsLogined makes NetProxy stop reporting later disconnects to this root.
		TGameSDK.IsLogined = false;
        string tips = "[B03030]" + this.getLanguageByCode(10026);
        creatTipsPanel(tips, M_CommonTipsPanel.PanelType.LoginError);
    }

    public void showNetError(M_CommonTipsPanel.PanelType type) 
    {
        string tips = "[B03030]" + this.getLanguageByCode(10027);
        creatTipsPanel(tips, type);
    }
    public void showLoginError(int code) 
    {
        this.MVCManagerInc.add_control_json(MVCConfig["AreaList"]);
        // The tip is the text for the given code, then the text for 10028 on a new line.
        string tips = "[B03030]" + this.getLanguageByCode(code) + "\n" + this.getLanguageByCode(10028);
        creatTipsPanel(tips, M_CommonTipsPanel.PanelType.LoginError);
    }

    public void showLoginError(string msg)
    {
        this.MVCManagerInc.add_control_json(MVCConfig["AreaList"]);
        creatTipsPanel(msg, M_CommonTipsPanel.PanelType.LoginError);
    }

    public void showMaintenance(string tips)
    {
        creatTipsPanel(tips, M_CommonTipsPanel.PanelType.Maintain);
    }

    private void creatTipsPanel(string tips,M_CommonTipsPanel.PanelType type) 
    {
        M_CommonTipsPanel model = MVCManagerInc.get_model("C_CommonTipsPanel") as M_CommonTipsPanel;
        // A panel is created only when no tips panel model is registered, so a tip that arrives
        // while one exists is dropped.
        if (model == null)
        {
            C_CommonTipsPanel ctrl = new C_CommonTipsPanel();
            MVCManagerInc.add_control("C_CommonTipsPanel", ctrl);
            ctrl.Modeler.setState(type);
            ctrl.Modeler.setTips(tips);
        }
    }

    public void showGuideRecharge() 
    {
        C_GuideRecharge ctrl = new C_GuideRecharge();
        MVCManagerInc.add_control("C_GuideRecharge", ctrl);
    }

    public void loadFromServer(int version,string url) 
    {
        // The coroutine runs on this component, so it stops if this object is destroyed.
        StartCoroutine(ConnDBInc.loadFromServer(version,url));
    }
}
