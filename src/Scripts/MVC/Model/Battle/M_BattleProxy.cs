/*
 * Starts battles for a selected battle point and hands the server's reply to the battle model.
 * get_data stores the point's JSON in SelectPointData and picks a routine from its "code" field.
 * That routine registers response listeners by method name and builds a request from
 * SelectPointData, which goes out through send_to_socket_php. When the reply comes, the matching
 * Php_* handler removes its listener, loads a battle controller config, and passes the code, an id
 * from SelectPointData and the reply to M_Battle. SelectPointData is read again at reply time, so
 * it must still hold the same point when the handler runs.
 */
using UnityEngine;

public class M_BattleProxy : ModelBase {
	public C_BattleProxy Controler;//C层对象，用于接收事件
    /// <summary>
    /// Parameters of the battle point now in progress. The get_battle_data_* builders read request
    /// fields from it, and the Php_* handlers read "code" and an id from it when the reply arrives.
    /// </summary>
    public SimpleJSON.JSONNode SelectPointData;
    /// <summary>
    /// Copied from "round" on every dispatch; only the 17-2 request sends this field rather than
    /// the raw node.
    /// </summary>
    public int NowRound;
    /// <summary>
    /// Written only by setClickType and read only by getClickType; nothing else in this class uses
    /// it.
    /// </summary>
    int clickType;
	public M_BattleProxy() {
	}
	public virtual void init() {
		
	}
    /// <summary>
    /// 战斗入口函数
    /// </summary>
    /// <param name="_json"></param>
    public virtual void get_data(SimpleJSON.JSONNode _json)
    {
        // The node is kept, not copied into new fields, so the get_data(string, int) overload can
        // later edit this same node and dispatch it again.
        SelectPointData = _json;
        // SimpleJSON's AsInt gives 0 when "round" is missing or not numeric, so NowRound is 0 in
        // that case.
        NowRound = SelectPointData["round"].AsInt;
        // A code not listed here matches no case: no listener is added and no request is sent, but
        // SelectPointData and NowRound are still replaced.
        switch ((string)SelectPointData["code"])
        {
            // The first five codes call checkBag first and return early when it reports a full
            // bag, so no listener is added and no request is sent.
            case "17-2":
                if (checkBag())
                    return;
                get_data_17_2();
                break;
            case "17-3":
                if (checkBag())
                    return;
                get_data_17_3();
                break;
            case "17-4":
                if (checkBag())
                    return;
                get_data_17_4();
                break;
            case "28-5":
                if (checkBag())
                    return;
                get_data_28_5();
                break;
            case "27-3":
                if (checkBag())
                    return;
                get_data_27_3();
                break;
            // The cases from here on skip the bag check and go straight to their request.
            case "35-2":
                get_data_35_2();
                break;
            case "14-15":
                get_data_14_15();
                break;
            case "33-2":
                get_data_33_2();
                break;
            case "33-7":
                get_data_33_7();
                break;
            case "11-6":
                get_data_11_6();
                break;
            case "36-30":
                get_data_36_30();
                break;
            case "29-2":
                get_data_29_2();
                break;
            case "29-9":
                get_data_29_9();
                break;
            case "29-4":
                get_data_29_4();
                break;
            case "39-5":
                get_data_39_5();
                break;
            case "34-7":
                get_data_34_7();
                break;

            case "34-2":
                get_data_34_2();
                break;
            case "46-5":
                get_data_46_5();
                break;
            case "47-9":
                get_data_47_9();
                break; 
        }
    }

    /// <summary>
    /// Returns true, after showing a tip, when checkBagFull reports 1, 2, 3 or 4; each value has
    /// its own language code. Any other value, including 0, returns false and lets the battle
    /// start.
    /// </summary>
    private bool checkBag()
    {
        switch (_root.BagDataInc.checkBagFull())
        {
            case 1:
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10019));
                return true;
            case 2:
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10020));
                return true;
            case 3:
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10021));
                return true;
            case 4:
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10022));
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// True when the point has a difficulty other than -1 and passtimes has an entry at that index.
    /// For example, with difficulty 1, a passtimes array of two entries gives true and one entry
    /// gives false. Difficulty -1, the same value Php_17_2 treats as a story point, is always
    /// false.
    /// </summary>
    public bool get_normalcopy_point_pass()
    {
        int index = SelectPointData["difficulty"].AsInt;
        if (index == -1)
        {
            return false;
        }
        // Expects "passtimes" to be a JSON array; the as-cast gives null for any other node type.
        SimpleJSON.JSONArray _json_ = SelectPointData["passtimes"] as SimpleJSON.JSONArray;
        if (_json_.Count > index)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// Edits round and code inside the stored SelectPointData and dispatches it again, so it needs
    /// an earlier get_data(JSONNode) call. Example: get_data("17-3", 2) writes round 2, and the
    /// dispatch then sets NowRound to 2 and takes the 17-3 branch, bag check included.
    /// </summary>
    public virtual void get_data(string _code, int _round) { 
		SelectPointData["round"].AsInt = _round;
		SelectPointData["code"] = _code;
		get_data(SelectPointData);
	}


	/// <summary>
	/// 副本战斗
	/// </summary>
	public virtual void get_data_17_2(){
		// Each listener name matches a method of this class: Php_17_2 handles the reply and
		// Php_17_2_error handles a failure. Both are added before the request is sent.
		EventCenter.instance().asyn_add(this,"Php_17_2");
		EventCenter.instance().asyn_add(this,"Php_17_2_error");
		get_battle_data_17_2();
	}
	/// <summary>
	/// 副本战斗数据
	/// </summary>
	public virtual void get_battle_data_17_2(){
		// The request carries the copy, point and difficulty nodes as they are. count is always
		// "1", and round comes from NowRound as a string rather than from the raw node.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "17-2";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["copy_id"] = SelectPointData["copy_id"];
		node["data"]["point_id"] = SelectPointData["point_id"];
		node["data"]["difficulty"] = SelectPointData["difficulty"];
		node["data"]["count"] = "1";
		node["data"]["round"] = NowRound.ToString();
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// 返回战斗数据
	/// </summary>
	/// <param name="_ED"></param>
	public virtual void Php_17_2(EventData _ED){
		// Both listeners are removed first, so this point's reply is handled only once, and a
		// later 17-2 request adds a fresh pair.
		EventCenter.instance().remove(this,"Php_17_2");
		EventCenter.instance().remove(this,"Php_17_2_error");
		// The "Battle" controller config is added before the C_Battle model is looked up. The
		// as-cast gives null if that model is not an M_Battle.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        // Difficulty -1 marks a story point. The same test makes get_normalcopy_point_pass return
        // false.
        bool isStory = SelectPointData["difficulty"].AsInt == -1;
        _model.IsStory =isStory;
		// The model gets the code and point_id before data_in gives it the reply.
		_model.set_data((string)SelectPointData["code"],SelectPointData["point_id"]);
		_model.data_in(_ED);
	}

    /// <summary>
    /// 当战斗出错误时，收到回复
    /// </summary>
    /// <param name="e"></param>
	public void Php_17_2_error(EventData e){
		// A failed request removes both listeners and opens no battle view, so the player can try
		// the same point again with a new pair.
		EventCenter.instance().remove(this,"Php_17_2");
		EventCenter.instance().remove(this,"Php_17_2_error");
	}


	/// <summary>
	/// 精英副本战斗
	/// </summary>
	public virtual void get_data_17_3(){
		EventCenter.instance().asyn_add(this,"Php_17_3");
		EventCenter.instance().asyn_add(this,"Php_17_3_error");
		get_battle_data_17_3();
	}
	/// <summary>
	/// 精英副本战斗数据
	/// </summary>
	public virtual void get_battle_data_17_3(){
		// Unlike 17-2, the round node is forwarded as it is from SelectPointData, and the only
		// other field is elitecopy_id.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "17-3";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["elitecopy_id"] = SelectPointData["elitecopy_id"];
        node["data"]["round"] = SelectPointData["round"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// 返回精英副本战斗数据
	/// </summary>
	/// <param name="_ED"></param>
	public virtual void Php_17_3(EventData _ED){
		// Same handling as 17-2 without the story flag; elitecopy_id is the id passed to the
		// model.
		EventCenter.instance().remove(this,"Php_17_3");
		EventCenter.instance().remove(this,"Php_17_3_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_model.set_data((string)SelectPointData["code"],SelectPointData["elitecopy_id"]);
		_model.data_in(_ED);
	}
    

	/// <summary>
	/// 精英副本战斗
	/// </summary>
	public virtual void Php_17_3_error(EventData e){
		// Removes both listeners so a later 17-3 request starts clean.
		EventCenter.instance().remove(this,"Php_17_3");
		EventCenter.instance().remove(this,"Php_17_3_error");
	}


	/// <summary>
	/// 活动副本战斗
	/// </summary>
	public virtual void get_data_17_4(){

		EventCenter.instance().asyn_add(this,"Php_17_4");
		EventCenter.instance().asyn_add(this,"Php_17_4_error");
        get_battle_data_17_4();
	}
	/// <summary>
	/// 活动副本数据
	/// </summary>
	public virtual void get_battle_data_17_4(){
		// Sends activitycopy_id and the raw round node, like the 17-3 request.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "17-4";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["activitycopy_id"] = SelectPointData["activitycopy_id"];
        node["data"]["round"] = SelectPointData["round"];
		_root.NetProxyInc.send_to_socket_php(node,true);
    }
	/// <summary>
	/// 返回活动副本数据
	/// </summary>
	/// <param name="_ED"></param>
	public virtual void Php_17_4(EventData _ED){
		// Passes activitycopy_id to the model after loading the "Battle" controller config.
		EventCenter.instance().remove(this,"Php_17_4");
		EventCenter.instance().remove(this,"Php_17_4_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_model.set_data((string)SelectPointData["code"],SelectPointData["activitycopy_id"]);
		_model.data_in(_ED);
	}
    /// <summary>
    /// 活动副部分返回数据
    /// </summary>
    /// <param name="e"></param>
    public  void Php_17_4_error(EventData e)
    {
		// Removes both 17-4 listeners; no battle view is opened.
		EventCenter.instance().remove(this,"Php_17_4");
		EventCenter.instance().remove(this,"Php_17_4_error");
    }


    //-------------------------------宝箱---------------------------------
    /// <summary>
    /// 进入宝箱战斗。
    /// </summary>
	public virtual void get_data_27_3(){
		// Reached only when checkBag found room in the bag.
		EventCenter.instance().asyn_add(this,"Php_27_3");
		EventCenter.instance().asyn_add(this,"Php_27_3_error");
		get_battle_data_27_3();
	}
    /// <summary>
    /// 开始宝箱战斗。
    /// </summary>
	public virtual void get_battle_data_27_3(){
		// count is always "1". item_id, army_id, level and isnpc are copied unchanged from
		// SelectPointData.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "27-3";
		node["data"] = new SimpleJSON.JSONClass();
        node["data"]["count"] = "1";
        node["data"]["item_id"] = SelectPointData["item_id"];
        node["data"]["army_id"] = SelectPointData["army_id"];
        node["data"]["level"] = SelectPointData["level"];
        node["data"]["isnpc"] = SelectPointData["isnpc"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}

    /// <summary>
    /// 宝箱战斗接受服务器数据。
    /// </summary>
    /// <param name="_ED"></param>
	public virtual void Php_27_3(EventData _ED){
		// Loads the "TreasureBattle" config instead of "Battle", then passes item_id as the
		// model's id.
		EventCenter.instance().remove(this,"Php_27_3");
		EventCenter.instance().remove(this,"Php_27_3_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureBattle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], SelectPointData["item_id"]);
		_model.data_in(_ED);
	}
    /// <summary>
    /// 当战斗出错误时，收到回复
    /// </summary>
    /// <param name="e"></param>
    public void Php_27_3_error(EventData e){
		// Removes both 27-3 listeners.
		EventCenter.instance().remove(this,"Php_27_3");
		EventCenter.instance().remove(this,"Php_27_3_error");
	}
	//--------------------------------------------竞技场被打
	public void get_data_28_5()
    {
		// Also reached only after a passing bag check.
		EventCenter.instance().asyn_add(this,"Php_28_5");
		EventCenter.instance().asyn_add(this,"Php_28_5_error");
		get_battle_data_28_5();
	}
	/// <summary>
	/// 竞技场请求数据
	/// </summary>
	public virtual void get_battle_data_28_5(){
		// init is always "0"; user_id names the other player.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "28-5";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["init"] = "0";
		node["data"]["user_id"] = SelectPointData["user_id"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// 竞技场返回数据
	/// </summary>
	public virtual void Php_28_5(EventData _ED){
		// Loads the "ArenaBattle" config and passes user_id to the model.
		EventCenter.instance().remove(this,"Php_28_5");
		EventCenter.instance().remove(this,"Php_28_5_error");

		_root.MVCManagerInc.add_control_json(_root.MVCConfig["ArenaBattle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_model.set_data((string)SelectPointData["code"],SelectPointData["user_id"]);
		_model.data_in(_ED);
	}
	public void Php_28_5_error(EventData e)
	{
		// Removes both 28-5 listeners.
		EventCenter.instance().remove(this,"Php_28_5");
		EventCenter.instance().remove(this,"Php_28_5_error");
	}


    /// <summary>
    /// 发送公会夺宝战斗请求
    /// </summary>
    public void get_data_36_30()
    {
        EventCenter.instance().asyn_add(this, "Php_36_30");
        EventCenter.instance().asyn_add(this, "Php_36_30_error");
        get_battle_data_36_30();
    }
	/// <summary>
	/// 公会夺宝战斗数据
	/// </summary>
	public void get_battle_data_36_30(){
		// Only user_id is taken from SelectPointData.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "36-30";
		node["data"] = new SimpleJSON.JSONClass();
        node["data"]["user_id"] = SelectPointData["user_id"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// 公会夺宝返回数据
	/// </summary>
	public virtual void Php_36_30(EventData _ED){
        // Loads the "GuildBattle" config and passes user_id to the model.
        EventCenter.instance().remove(this, "Php_36_30");
        EventCenter.instance().remove(this, "Php_36_30_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildBattle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], SelectPointData["user_id"]);
        _model.data_in(_ED);
	}
    public void Php_36_30_error(EventData e)
    {
        // Removes both 36-30 listeners.
        EventCenter.instance().remove(this, "Php_36_30");
        EventCenter.instance().remove(this, "Php_36_30_error");
    }
    /// <summary>
    /// 发送BOSS请求
    /// </summary>
    public void get_data_35_2()
    {
        EventCenter.instance().asyn_add(this, "Php_35_2");
        EventCenter.instance().asyn_add(this,"Php_35_2_error");
        get_battle_data_35_2();
    }
	/// <summary>
	/// Boss数据
	/// </summary>
	public virtual void get_battle_data_35_2(){
		// The only field sent is bossfight_id.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "35-2";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["bossfight_id"] = SelectPointData["bossfight_id"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// BOSS返回数据
	/// </summary>
	public virtual void Php_35_2(EventData _ED){
        // Loads the "ArenaBattle" config, the same one 28-5 and 39-5 use, and passes bossfight_id
        // to the model.
        EventCenter.instance().remove(this, "Php_35_2");
        EventCenter.instance().asyn_add(this, "Php_35_2_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["ArenaBattle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_model.set_data((string)SelectPointData["code"],SelectPointData["bossfight_id"]);
        _model.data_in(_ED);
    }
    public void Php_35_2_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_35_2");
        EventCenter.instance().asyn_add(this, "Php_35_2_error");
    }


    /// <summary>
    /// 发送PK请求
    /// </summary>
    public void get_data_14_15()
    {
        EventCenter.instance().asyn_add(this, "Php_14_15");
        EventCenter.instance().asyn_add(this, "Php_14_15_error");
        get_battle_data_14_15();
    }

    /// <summary>
    /// 发送战报请求
    /// </summary>
    public void get_data_11_6()
    {
        EventCenter.instance().asyn_add(this, "Php_11_6");
        EventCenter.instance().asyn_add(this, "Php_11_6_error");
        get_battle_data_11_6();
    }
    /// <summary>
    /// 发送讲道台战斗请求
    /// </summary>
    public void get_data_34_7()
    {
        EventCenter.instance().asyn_add(this, "Php_34_7");
        EventCenter.instance().asyn_add(this, "Php_34_7_error");
        get_battle_data_34_7();
    }
    /// <summary>
    /// 发送阵营的战斗请求
    /// </summary>
    public void get_data_34_2()
    {
        EventCenter.instance().asyn_add(this, "Php_34_2");
        EventCenter.instance().asyn_add(this, "Php_34_2_error");
        get_battle_data_34_2();
    }


    public void get_data_46_5()
    {
        EventCenter.instance().asyn_add(this, "Php_46_5");
        EventCenter.instance().asyn_add(this, "Php_46_5_error");
        get_battle_data_46_5();
    }
    public void get_data_47_9()
    {
        EventCenter.instance().asyn_add(this, "Php_47_9");
        EventCenter.instance().asyn_add(this, "Php_47_9_error");
        get_battle_data_47_9();
    }



	/// <summary>
	/// PK战斗数据
	/// </summary>
	public virtual void get_battle_data_14_15(){
		// The only field sent is friend_user_id.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "14-15";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["friend_user_id"] = SelectPointData["friend_user_id"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// PK返回数据
	/// </summary>
	public virtual void Php_14_15(EventData _ED){
        EventCenter.instance().remove(this, "Php_14_15");
        EventCenter.instance().asyn_add(this, "Php_14_15_error");
		// Loads the "Battle" config and passes friend_user_id to the model.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], SelectPointData["friend_user_id"]);
		_model.data_in(_ED);
	}
    public void Php_14_15_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_14_15");
        EventCenter.instance().asyn_add(this, "Php_14_15_error");
    }

    /// <summary>
    /// 战报数据
    /// </summary>
    public virtual void get_battle_data_11_6(){
        // The only field sent is reporter_id, read from the top level of SelectPointData.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "11-6";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["reporter_id"] = SelectPointData["reporter_id"];
        _root.NetProxyInc.send_to_socket_php(node,true);
    }
    /// <summary>
    /// 战报返回数据
    /// </summary>
    public virtual void Php_11_6(EventData _ED){
        EventCenter.instance().remove(this, "Php_11_6");
        EventCenter.instance().asyn_add(this, "Php_11_6_error");
        // Loads the "Battle" config and passes reporter_id to the model.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], SelectPointData["reporter_id"]);
        _model.data_in(_ED);
    }
    public void Php_11_6_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_11_6");
        EventCenter.instance().asyn_add(this, "Php_11_6_error");
    }


	/// <summary>
	/// 讲道台战斗数据
	/// </summary>
	public virtual void get_battle_data_34_7(){
		// Unlike most builders, this one reads its fields from the nested SelectPointData["data"]
		// object, so the caller must supply that object.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "34-7";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["championship_id"] = SelectPointData["data"]["championship_id"];
		node["data"]["race"] = SelectPointData["data"]["race"];//挑战方还是防守方。
		node["data"]["attacker_user_id"] = SelectPointData["data"]["attacker_user_id"];
        node["data"]["defender_user_id"] = SelectPointData["data"]["defender_user_id"];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// 讲道台战斗数据
	/// </summary>
	public virtual void Php_34_7(EventData _ED){
        EventCenter.instance().remove(this, "Php_34_7");
        EventCenter.instance().remove(this, "Php_34_7_error");
		// Passes the top-level reporter_id to the model, not the nested fields the request used.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_model.set_data((string)SelectPointData["code"],SelectPointData["reporter_id"]);
		_model.data_in(_ED);
	}
    public void Php_34_7_error(EventData e)
    {
        // Removes both 34-7 listeners.
        EventCenter.instance().remove(this, "Php_34_7");
        EventCenter.instance().remove(this, "Php_34_7_error");
    }


    /// <summary>
	/// 阵营战战斗数据
	/// </summary>
	public virtual void get_battle_data_34_2(){
		// Reads index from the nested SelectPointData["data"] object.
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "34-2";
		node["data"] = new SimpleJSON.JSONClass();
		node["data"]["index"] = SelectPointData["data"]["index"]; 
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// 阵营战战斗数据
	/// </summary>
	public virtual void Php_34_2(EventData _ED){
        EventCenter.instance().remove(this, "Php_34_2");
        EventCenter.instance().remove(this, "Php_34_2_error");
		// Passes create_id to the model.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_model.set_data((string)SelectPointData["code"],SelectPointData["create_id"]);
		_model.data_in(_ED);
	}
    public void Php_34_2_error(EventData e)
    {
        // Removes both 34-2 listeners.
        EventCenter.instance().remove(this, "Php_34_2");
        EventCenter.instance().remove(this, "Php_34_2_error");
    }

    /// <summary>
    /// 跨服争霸查看对手信息战斗
    /// </summary>
    public virtual void get_battle_data_46_5()
    {
        // Sends only the top-level user_id.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "46-5";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["user_id"] = SelectPointData["user_id"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }


    /// <summary>
    /// 跨服争霸查看对手信息战斗
    /// </summary>
    public virtual void get_battle_data_47_9()
    {
        // Reads match_id and reporter_id from the nested SelectPointData["data"] object.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "47-9";
        node["data"]["match_id"] = SelectPointData["data"]["match_id"];
        node["data"]["reporter_id"] = SelectPointData["data"]["reporter_id"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// 跨服争霸查看对手信息战斗
    /// </summary>
    public virtual void Php_46_5(EventData _ED)
    {
        EventCenter.instance().remove(this, "Php_46_5");
        EventCenter.instance().remove(this, "Php_46_5_error");
        // Passes create_id to the model.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], SelectPointData["create_id"]);
        _model.data_in(_ED);
    }
    public void Php_46_5_error(EventData e)
    {
        // Removes both 46-5 listeners.
        EventCenter.instance().remove(this, "Php_46_5");
        EventCenter.instance().remove(this, "Php_46_5_error");
    }

    /// <summary>
    /// 跨服争霸查看对手信息战斗
    /// </summary>
    public virtual void Php_47_9(EventData _ED)
    {
        EventCenter.instance().remove(this, "Php_47_9");
        EventCenter.instance().remove(this, "Php_47_9_error");
        // No id is taken from SelectPointData; the model gets null along with the code.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"],null);
        _model.data_in(_ED);
    }
    public void Php_47_9_error(EventData e)
    {
        // Removes both 47-9 listeners.
        EventCenter.instance().remove(this, "Php_47_9");
        EventCenter.instance().remove(this, "Php_47_9_error");
    }


    //----------------------------------跨服抢道台-----------------------
    /// <summary>
    /// 发送锁定道台信息请求
    /// </summary>
    public virtual void get_data_33_2()
    {
        EventCenter.instance().asyn_add(this, "Php_33_2");
        EventCenter.instance().asyn_add(this, "Php_33_2_error");
        get_battle_data_33_2();
    }
    /// <summary>
    /// 道台数据
    /// </summary>
    public virtual void get_battle_data_33_2()
    {
        // No field from SelectPointData is sent; data holds a plain string rather than an object.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "33-2";
        node["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }
    /// <summary>
    /// 道台返回数据
    /// </summary>
    public virtual void Php_33_2(EventData e)
    {
        EventCenter.instance().remove(this, "Php_33_2");
        EventCenter.instance().asyn_add(this, "Php_33_2_error");
        // The model gets null in place of an id.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], null);
        _model.data_in(e);
    }
    public void Php_33_2_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_33_2");
        EventCenter.instance().asyn_add(this, "Php_33_2_error");
    }

    /// <summary>
    /// 发送攻打道台信息请求
    /// </summary>
    public virtual void get_data_33_7()
    {
        EventCenter.instance().asyn_add(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
        get_battle_data_33_7();
    }
    /// <summary>
    /// 道台数据
    /// </summary>
    public virtual void get_battle_data_33_7()
    {
        // Reads index from the top level of SelectPointData.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "33-7";
        node["data"]["index"] = SelectPointData["index"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }
    /// <summary>
    /// 道台返回数据
    /// </summary>
    public virtual void Php_33_7(EventData e)
    {
        EventCenter.instance().remove(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
        // Like 33-2, the model gets null in place of an id.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], null);
        _model.data_in(e);
    }
    public void Php_33_7_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
    }




    #region 矿物小游戏战斗

    /// <summary>
    /// 获取战斗数据
    /// </summary>
    public virtual void get_data_29_2()
    {
        EventCenter.instance().asyn_add(this, "Php_29_2");
        EventCenter.instance().asyn_add(this, "Php_29_2_error");
        get_battle_data_29_2();
    }

    /// <summary>
    /// 战斗数据
    /// </summary>
    public virtual void get_battle_data_29_2()
    {
        // The only field sent is flying_id.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "29-2";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["flying_id"] = SelectPointData["flying_id"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// 战斗回复
    /// </summary>
    public virtual void Php_29_2(EventData e)
    {
        EventCenter.instance().remove(this, "Php_29_2");
        EventCenter.instance().asyn_add(this, "Php_29_2_error");
        // Loads the "MineralBattle" config. The model's id comes from send_user_id, which the
        // request never sent.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralBattle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"],SelectPointData["send_user_id"]);
        _model.data_in(e);
    }

    /// <summary>
    /// 战斗回复出错
    /// </summary>
    public void Php_32_2_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_32_2");
        EventCenter.instance().asyn_add(this, "Php_32_2_error");
    }
    /// <summary>
    /// 获取战斗数据
    /// </summary>
    public virtual void get_data_29_9()
    {
        EventCenter.instance().asyn_add(this, "Php_29_9");
        EventCenter.instance().asyn_add(this, "Php_29_9_error");
        get_battle_data_29_9();
    }

    /// <summary>
    /// 战斗数据
    /// </summary>
    public virtual void get_battle_data_29_9()
    {
        // Adds location to the flying_id that 29-2 sends.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "29-9";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["flying_id"] = SelectPointData["flying_id"];
        node["data"]["location"] = SelectPointData["location"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// 战斗回复
    /// </summary>
    public virtual void Php_29_9(EventData e)
    {
        EventCenter.instance().remove(this, "Php_29_9");
        EventCenter.instance().asyn_add(this, "Php_29_9_error");
        // Same handling as 29-2: the "MineralBattle" config and send_user_id as the model's id.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralBattle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"],SelectPointData["send_user_id"]);
        _model.data_in(e);
    }

    /// <summary>
    /// 战斗回复出错
    /// </summary>
    public void Php_29_9_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_29_9");
        EventCenter.instance().asyn_add(this, "Php_32_9_error");
    }
    /// <summary>
    /// 获取战斗数据
    /// </summary>
    public virtual void get_data_29_4()
    {
        EventCenter.instance().asyn_add(this, "Php_29_4");
        EventCenter.instance().asyn_add(this, "Php_29_4_error");
        get_battle_data_29_4();
    }

    /// <summary>
    /// 战斗数据
    /// </summary>
    public virtual void get_battle_data_29_4()
    {
        // Sends flying_id, location and help_user_id.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "29-4";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["flying_id"] = SelectPointData["flying_id"];
        node["data"]["location"] = SelectPointData["location"];
        node["data"]["help_user_id"] = SelectPointData["help_user_id"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// 战斗回复
    /// </summary>
    public virtual void Php_29_4(EventData e)
    {
        EventCenter.instance().remove(this, "Php_29_4");
        EventCenter.instance().asyn_add(this, "Php_29_4_error");
        // Same handling as 29-2 and 29-9.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralBattle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"],SelectPointData["send_user_id"]);
        _model.data_in(e);
    }

    /// <summary>
    /// 战斗回复出错
    /// </summary>
    public void Php_29_4_error(EventData e)
    {
        EventCenter.instance().remove(this, "Php_29_4");
        EventCenter.instance().asyn_add(this, "Php_29_4_error");
    }


    #endregion

    #region 竞技场好友战役少兵时的战斗
    public void get_data_39_5()
    {
        EventCenter.instance().asyn_add(this, "Php_39_5");
        EventCenter.instance().asyn_add(this, "Php_39_5_error");
        get_battle_data_39_5();
    }
    public virtual void get_battle_data_39_5()
    {
        // Sends type and user_id unchanged from SelectPointData.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "39-5";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["type"] = SelectPointData["type"];
        node["data"]["user_id"] = SelectPointData["user_id"];
        _root.NetProxyInc.send_to_socket_php(node, true);
    }
    public virtual void Php_39_5(EventData e)
    {
        // Removes both listeners, loads the "ArenaBattle" config, and gives the model null in
        // place of an id.
        EventCenter.instance().remove(this, "Php_39_5");
        EventCenter.instance().remove(this, "Php_39_5_error");
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["ArenaBattle"]);
        M_Battle _model = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        _model.set_data((string)SelectPointData["code"], null);
        _model.data_in(e);
    }
    #endregion

    /// <summary>
    /// 设置点击类型
    /// </summary>
    /// <param name="_node"></param>
    public void setClickType(SimpleJSON.JSONNode _node)
    {
        // AsInt gives 0 when "typevalue" is missing or not numeric.
        clickType =  _node["typevalue"].AsInt ;
    }
    /// <summary>
    /// 获取点击类型
    /// </summary>
    /// <returns></returns>
    public int getClickType()
    {
        return clickType;
    }
    /// <summary>
    /// Has no body here; any cleanup of listeners is left to overrides.
    /// </summary>
    public virtual void Destroy()
    {

    }

}
