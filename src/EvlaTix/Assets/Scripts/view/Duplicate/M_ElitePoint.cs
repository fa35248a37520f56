/*
 * Shows the detail panel for one elite stage and starts its battle. setInfo keeps the sg_point
 * row's id, which the fight request sends as elitecopy_id. It fills the name, copper and soul text
 * and builds one reward icon per resolvable drop entry. Fight sends code 17-3 and round 1 to the
 * C_BattleProxy control. Close removes both controls that M_EliteCopy registered.
 */
using System;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// M_ElitePoint.cs
/// 关卡场景
/// </summary>

public class M_ElitePoint : ModelBase
{
    public V_ElitePoint Viewer;               //视图
    public C_ElitePoint Controler;            //控制器

	private string elitecopy_id;
    
    //Use this for init
    public void init()
    {
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.FightBtn.onClick.Add(new EventDelegate(this,"on_FightBtn_click",new EventData(this,null)));
    }
	
	public void setInfo(JSONNode info,Texture2D icon,string bgname)
	{
		elitecopy_id = info["id"];
		
		Viewer.Bg.spriteName = bgname;
		Viewer.Icon.mainTexture = icon;
		Viewer.Icon.MakePixelPerfect();
		Viewer.Name.text = info["name"];
		Viewer.Coin.text = info["copper0"];
		Viewer.HeroSoul.text = info["soul0"];
		
		string dropinfo = info["dropinfo"];
		setDropInfo(dropinfo);
	}
	
	public void on_FightBtn_click( EventData e )
	{
		JSONNode _data = new JSONClass();
		_data["code"] = "17-3";
		_data["round"].AsInt = 1;
		_data["elitecopy_id"] = elitecopy_id;
		
		_root.MVCManagerInc.send("C_BattleProxy" , "get_data" ,_data);
		
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	public void on_CloseBtn_click( EventData e )
	{
		_root.MVCManagerInc.del_control("C_BattleProxy");
		_root.MVCManagerInc.del_control("C_ElitePoint");
	}
	
	private void setDropInfo(string dropinfo)
	{
		// dropinfo is a comma-separated list of pipe-separated entries whose first part is an item
		// id. Ids the bag data cannot resolve get no icon, so two entries build at most two icons.
		string[] goods = dropinfo.Split(',');
		int _len = goods.Length;
		
		Transform gridTsf = Viewer.Grid.transform;
		
		for( int i = 0; i < _len; i++ )
		{
			string[] item = goods[i].Split('|');
			JSONNode _info = _root.BagDataInc.getItemInfoById(item[0]);
			
			if(_info != null)
			{
				int stars = _info["stars"].AsInt;
				int _color = _info["color"].AsInt;
				string bgname1 =  ColorBgUtil.getBgColor1ByIndex(_color);
				
				Transform _item = Instantiate(Viewer.RewardMC) as Transform;
				_item.name = "icon";
				_item.parent = gridTsf;
				_item.localPosition = Vector3.zero;
				_item.localScale = Vector3.one;
				
				C_CommonIcon mIcon = new C_CommonIcon();
				mIcon.Build(_item.gameObject, transform);
				mIcon.Modeler.setUIInfo(3,_info["icon1"],bgname1,stars,_info["name"],string.Empty,_info);
			}
		}
		
		Viewer.Grid.Reposition();
	}
}
