/*
 * Wires a close button and a start button. Close removes the C_BattleProxy and C_MoneyTree
 * controls. Start sends code 17-4, round 1 and a fixed activitycopy_id to the C_BattleProxy
 * control's get_data handler.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// M_MoneyTree.cs
/// 铜钱树场景
/// </summary>

public class M_MoneyTree : ModelBase
{
    public V_MoneyTree Viewer;               //视图
    public C_MoneyTree Controler;            //控制器
    
    //Use this for init
    public void init()
    {
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
		Viewer.StartBtn.onClick.Add(new EventDelegate(this,"on_start_click",new EventData(this,null)));
    }
	
	public void on_close_click( EventData e )
	{
		_root.MVCManagerInc.del_control("C_BattleProxy");
		_root.MVCManagerInc.del_control("C_MoneyTree");
	}
	
	public void on_start_click( EventData e )
	{
		JSONNode _data = new JSONClass();
		_data["code"] = "17-4";
		_data["round"].AsInt = 1;
		_data["activitycopy_id"] = "300001";
		
		_root.MVCManagerInc.send("C_BattleProxy" , "get_data" ,_data);
	}
}
