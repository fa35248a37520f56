/*
 * Model for one activity copy card: setInfo fills the card and stores the id and counts, setNums
 * refreshes the counts, and init wires two click handlers. A card click registers a battle proxy,
 * then opens MoneyTree or sends a fight request. The add button shows a tip or opens a purchase
 * dialog priced from buynumdata.
 */
using UnityEngine;

public class M_ActivityCopy : ModelBase {
	public V_ActivityCopy		Viewer;		
	public C_ActivityCopy 		Controler;
	
	string copy_id;			// 副本id
	int remainnums;			// 剩余次数
	int buynums;            // 可购买次数
    string buynumdata;      // 副本购买数据信息    

	string copyname;

	/// <summary>
	/// Viewer must be set before init, since both handlers attach through it.
	/// </summary>
	public void init()
	{	
		Viewer.BgClick.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,null)));
		Viewer.AddBtn.onClick.Add(new EventDelegate(this,"on_AddBtn_click",new EventData(this,null)));
	}
	
	/// <summary>
	/// _remainnums must be numeric text or int.Parse throws; only the state "close" alters the
	/// card.
	/// </summary>
	public void setInfo(string _bg,string _name, string _remainnums,string _rewards,string _state,string _openInfo,string _itemId,string _copyid,int _buynums, string _buynumdata)
	{
		copy_id = _copyid;
		remainnums = int.Parse(_remainnums);
        buynums = _buynums;
        buynumdata = _buynumdata;
		
		Viewer.Bg.spriteName = _bg;
		Viewer.Bg.MakePixelPerfect();
		Viewer.Bg.depth = 1;

		copyname = _name;

		Viewer.RemainNums.text = _root.getLanguageByCode(10002)+_remainnums;
		Viewer.Rewards.text = _rewards;
		Viewer.OpenCondition.text = _openInfo;
		
		if(_state == "close")
		{
			Viewer.Gray.ChangeGrey();
			Viewer.BgClick.transform.GetComponent<BoxCollider>().enabled = false;
			Viewer.AddBtn.gameObject.SetActive(false); 
		}

		if(_openInfo == null || _openInfo == string.Empty)
		{
			Viewer.OpenCondition.gameObject.SetActive(false);
		}
	}

	public string getCopyId()
	{
		return copy_id;
	}
    /// <summary>
    /// Reads the new counts from the JSON node's buynums and remainnums fields.
    /// </summary>
    public void setNums(SimpleJSON.JSONNode info)
    {
        buynums = info["buynums"].AsInt;
        remainnums = info["remainnums"].AsInt;
        Viewer.RemainNums.text = _root.getLanguageByCode(10002) + remainnums;        
    }
	
	/// <summary>
	/// Requests round 1 of this copy's battle through the proxy's get_data handler.
	/// </summary>
	void start_fight()
	{
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
		node["code"] = "17-4";
		node["round"].AsInt = 1;
		node["activitycopy_id"] = copy_id;
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", node); 
	}
	
	/// <summary>
	/// The proxy is registered first so it exists when start_fight addresses it by name; copy id
	/// 300001 opens MoneyTree instead.
	/// </summary>
	public void on_click(EventData e)
	{
		C_BattleProxy c_bp = new C_BattleProxy();
		_root.MVCManagerInc.add_control("C_BattleProxy", c_bp);
			
		if (copy_id == "300001")
		{
			C_MoneyTree c_moneyTree = new C_MoneyTree();
			_root.MVCManagerInc.add_control("C_MoneyTree", c_moneyTree);
		}
		else
		{
			start_fight();
		}
	}

    public void on_AddBtn_click(EventData e)
    {
        // With tries left, only a tip is shown.
        if (remainnums > 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10112));
        }
        else
        {
            // 先解析购买数据信息
            string[] splitstr = buynumdata.Split(","[0]);
            string[] splitstr1;
            int totalnum = 0;
            string costnum = string.Empty;
            for (int i = 0; i < splitstr.Length; i++)
            {
                splitstr1 = splitstr[i].Split("|"[0]);
                if (splitstr1[0] == copy_id)
                {
                    costnum = splitstr1[1];    // 消耗元宝数
                    int initnum = int.Parse(splitstr1[2]);
                    int addnum = int.Parse(splitstr1[3]);
                    totalnum = initnum + buynums * addnum;
                    break;
                    
                }
            }
            string tipinfo = _root.getLanguageByCode(10113);
            // $Y$ gets the total and $X$ the copy name; below, $X$ gets buynums and then the cost.
            tipinfo = tipinfo.Replace("$Y$", totalnum.ToString()).Replace("$X$", copyname);
            string leftinfo = _root.getLanguageByCode(10114);
            leftinfo = leftinfo.Replace("$X$", buynums.ToString());
            string num = (string)_root.UserInfo["vip"];
            string rightinfo = "[ffff00]" + _root.getLanguageByCode(10100) + "            " + _root.getLanguageByCode(10116);
            rightinfo = rightinfo.Replace("$X$", costnum);
            C_BuyCountTips c_bountips = new C_BuyCountTips();
            _root.MVCManagerInc.add_control("C_BuyCountTips", c_bountips);            
            c_bountips.Modeler.setInfo(2, tipinfo, leftinfo, rightinfo, num);
            c_bountips.Modeler.setData(copy_id);
        }
    }

}
