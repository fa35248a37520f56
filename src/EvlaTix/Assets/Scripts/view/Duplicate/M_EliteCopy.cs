/*
 * Shows one elite stage entry and opens its detail panel. setInfo fills the name and background
 * and loads the icon texture under the Duplicate group. An empty openCond marks the entry open:
 * open entries show the pass mark when passtime is above zero, and closed ones turn grey. Clicking
 * an open entry looks up point_id in sg_point, registers C_BattleProxy and C_ElitePoint, and hands
 * the row, icon and background name to the detail. A closed entry shows its unlock text instead.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// M_EliteCopy.cs
/// 关卡场景
/// </summary>

public class M_EliteCopy : ModelBase
{
    public V_EliteCopy Viewer;               //视图
    public C_EliteCopy Controler;            //控制器
	
	private string point_id;
	private bool isopen;
	private string opencond;
	
	private string bgName;
	private Texture2D icon;
    
    //Use this for init
    public void init()
    {
		Viewer.BgBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,null)));
    }
	
	public void setInfo(JSONNode info,int mIndex)
	{
		point_id = info["point_id"];
		bgName = info["image"].Value;
		
		Viewer.Name.text = info["name"];
		Viewer.Bg.spriteName = bgName;
		Viewer.BgButton.normalSprite = bgName;
		icon = SceneConfig.instance().LoadTexture("DialogHead/" + (string)info["icon"],"Duplicate");
		Viewer.Icon.mainTexture = icon;
		Viewer.Icon.MakePixelPerfect();
		
		opencond = info["openCond"];
		Viewer.OpenCondition.text = opencond;
		
		if(opencond == string.Empty)
		{
			isopen = true;
			Viewer.Gray.ResetColor();
			
			if(info["passtime"].AsFloat > 0)
			{
				Viewer.PassObj.SetActive(true);
			}
			else
			{
				Viewer.PassObj.SetActive(false);
			}
		}
		else
		{
			isopen = false;
			Viewer.Gray.ChangeGrey();
			Viewer.PassObj.SetActive(false);
		}
	}
	
	public void on_click( EventData e )
	{
		if(isopen)
		{
			int pointId;
			// An unparsable point_id leaves pointId at 0. If no row matches, no control is added.
			int.TryParse(point_id, out pointId);
			string querySelect = "SELECT * FROM sg_point WHERE id = " + pointId;
        	SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
			if(_Qr.Step())
			{
				C_BattleProxy mProxyControl = new C_BattleProxy();
				_root.MVCManagerInc.add_control( "C_BattleProxy" , mProxyControl );
				
				C_ElitePoint mEliteControl = new C_ElitePoint();
				_root.MVCManagerInc.add_control( "C_ElitePoint" , mEliteControl );
				
				mEliteControl.Modeler.setInfo(_Qr.GetOneData(),icon,bgName);
			}
			
			_Qr.Release();
			
			EventCenter.instance().asyn_send(this,"checkNextNode",null);
		}
		else
		{
			SceneConfig.instance().show_systemTips(opencond);
		}
	}
}
