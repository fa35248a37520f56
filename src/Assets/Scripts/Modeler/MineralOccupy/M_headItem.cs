/*
 * Shows one helper entry of a mineral: setinfo fills the view from a JSON array and keeps the ids,
 * and a click on the icon sends those ids to a battle proxy. init must run before clicks do
 * anything.
 */
using UnityEngine;
using SimpleJSON;

public class M_headItem : ModelBase{
	public V_headItem Viewer;
	public C_headItem Controler;
	public M_Mineral mineral;
	public int help_user_id;
	public int mineral_id;
	public int loc;
	public int spoiled_id;
	
	public M_headItem ()
	{
	}

	public void init(){
		Viewer.iconBtn.onClick.Add( new EventDelegate( this , "on_iconBtn_click" , new EventData( this ) ) ) ;
	}

	public void setinfo(JSONArray _data,int id,int local,int fight_id){
		Viewer.level.text = _data[2];
		help_user_id = _data[0].AsInt;
		mineral_id = id;
		loc = local;
		spoiled_id =fight_id;
		int _sex = _data[3].AsInt;
		// _sexpic is 4 when _sex is 1 and 5 otherwise; it picks the name color and background,
		// while the icon uses _sex itself.
		int _sexpic = _sex==1 ?4:5;
		Viewer.icon.spriteName = HeroUtil.getUserIconSpriteName(_sex);
		(Viewer.iconBtn.GetComponent("UIButton") as UIButton).normalSprite = HeroUtil.getUserIconSpriteName(_sex);
		Viewer.name.text = _root.getTextColorByStars(_sexpic) + _data[1];
		Viewer.iconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_sexpic);
	}

	public void on_iconBtn_click(EventData e){
		// The proxy is added first because send addresses it by this same name.
		_root.MVCManagerInc.add_control("C_BattleProxy", new C_BattleProxy());
		JSONNode json_parameter = new JSONClass();
		json_parameter["code"] = "29-4";
		json_parameter["round"].AsInt = 1;
		json_parameter["flying_id"].AsInt = mineral_id;
		json_parameter["location"].AsInt = loc;
		json_parameter["help_user_id"].AsInt = help_user_id;
		json_parameter["send_user_id"].AsInt = spoiled_id;
		_root.MVCManagerInc.send("C_BattleProxy" , "get_data" , json_parameter);

	}
}
