/*
 * Shows a battle result. getFileContent copies the damage and copper values from the reply into
 * the view and refreshes the purse. When the reply has an activitycopylist, it passes that list to
 * the C_Duplicate model's refreshActivityCopy, so that screen's remaining counts stay current.
 * Confirm loads the DuplicateOther control set.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// M_MoneyTreeRewards.cs
/// 铜钱树战斗结果场景
/// </summary>

public class M_MoneyTreeRewards : ModelBase
{
    public V_MoneyTreeRewards Viewer;               //视图
    public C_MoneyTreeRewards Controler;            //控制器
    
    //Use this for init
    public void init()
    {
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_ConfirmBtn_click",new EventData(this,null)));
    }
	
	public void getFileContent(JSONNode data)
	{
		Viewer.Damage.text = data["content"]["damage"];
		Viewer.Silver.text = data["content"]["fixedresource"]["copper"];
		JSONNode _mCopys = data["content"]["activitycopylist"];
		
		_root.RefreshPurse(data["content"]["purse"]);
		
		if(_mCopys != null)
		{
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshActivityCopy(_mCopys as JSONArray);
		}
	}

    //Use When Destroy
    public void Destroy()
    {
        
    }
	
	public void on_ConfirmBtn_click( EventData e )
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig[ "DuplicateOther" ]);
	}
}
