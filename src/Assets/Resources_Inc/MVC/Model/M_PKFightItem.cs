/*
 * Shows one entry in a fight-report list. setInfo fills the round label, faces, names and win/lose
 * markers, and stores a 34-7 battle request in JsonData. Clicking the view button sends the stored
 * typeValue to C_BattleProxy through setClickType and then sends JsonData with get_data. init must
 * run before setInfo because init creates JsonData.
 */
using UnityEngine;
using SimpleJSON;
public class M_PKFightItem :ModelBase
{
	public V_PKFightItem Viewer;
	public C_PKFightItem Controler;
	private JSONNode JsonData;
	/// <summary>
	/// Sent as typevalue to C_BattleProxy when the button is clicked.
	/// </summary>
	private int typeValue;
	private int winner;
	private int reportType;
	private int detailPage;
	
	public M_PKFightItem ()
	{

	}

	public void init ()
	{
		Viewer.SeeFightProgress.onClick.Add (new EventDelegate (this, "on_SeeFightProgress_click", new EventData(this, null)));
		// setInfo writes into this node, so calling setInfo before init would have no node to
		// fill.
		JsonData = new JSONClass();
		
	}
	
	public void  Destroy(){

	}
	
	/// <summary>
	/// 查看战报事件。
	/// </summary>
	/// <param name="e">E.</param>
	public void on_SeeFightProgress_click (EventData e)
	{
		JSONNode showMyself = new JSONClass ();
		showMyself ["typevalue"].AsInt = typeValue;
		// setClickType goes before get_data, as on the bracket screen.
		_root.MVCManagerInc.send ("C_BattleProxy", "setClickType", showMyself);
		_root.MVCManagerInc.send ("C_BattleProxy", "get_data",JsonData);
	}
	

	/// <summary>
	/// 设置战报信息
	/// </summary>
	/// <param name="_reportInfo">Report info.</param>
	public void setInfo(JSONNode _reportInfo,int _value,int _reportType,int _page){
		typeValue = _value;
		reportType = _reportType;
		detailPage = _page;
		// An unknown race code leaves the label unchanged.
		switch((string)_reportInfo["race"]){
		case "final01":
			Viewer.FightNum.text = _root.getLanguageByCode(10389);
			break;
		case "final02":
			Viewer.FightNum.text = _root.getLanguageByCode(10390);
			break;
		case "final04":
			Viewer.FightNum.text = _root.getLanguageByCode(10391);
			break;
		case "final08":
			Viewer.FightNum.text = _root.getLanguageByCode(10392);
			break;
		case "final16":
			Viewer.FightNum.text = _root.getLanguageByCode(10393);
			break;
		case "final32":
			Viewer.FightNum.text = _root.getLanguageByCode(10394);
			break;
		}
		JSONNode userA = _reportInfo["attackerinfo"];
		JSONNode userB = _reportInfo["defenderinfo"];
		Viewer.HeadLeft.spriteName = LoadHeadPicByHeroID (userA ["hero_id"].AsInt);
		Viewer.HeadRight.spriteName = LoadHeadPicByHeroID (userB ["hero_id"].AsInt);
		Viewer.NameLeft.text = (string)userA ["nickname"];
		Viewer.NameRight.text = (string)userB ["nickname"];
		// Any result other than a match with attacker_user_id, including a missing winner_user_id,
		// counts as a defender win (winner 1).
		if(_reportInfo["winner_user_id"].AsInt == _reportInfo["attacker_user_id"].AsInt){
			winner = 0;
			Viewer.WinLeftT.active = true;
			Viewer.LoseRightT.active = true;
			Viewer.LoseLeftT.active = false;
			Viewer.WinRightT.active = false;
		}else{
			winner = 1;
			Viewer.LoseLeftT.active = true;
			Viewer.WinRightT.active = true;
			Viewer.WinLeftT.active = false;
			Viewer.LoseRightT.active = false;
		}
		
		// Mirrors the request built on the bracket screen, with the page and report type added and
		// the ids copied as they are from the report.
		JsonData ["code"] = "34-7";
		JsonData ["reporter_id"] = _reportInfo["reporter_id"];
		JsonData ["attackerinfo"] = _reportInfo["attackerinfo"];
		JsonData ["defenderinfo"] = _reportInfo["defenderinfo"];
		JsonData ["winner"].AsInt = winner;
		JsonData ["detailpage"].AsInt = detailPage;
		JsonData ["reporttype"].AsInt = reportType;
		JsonData ["data"] = new JSONClass();
		JsonData ["data"] ["championship_id"] = _reportInfo["championship_id"];
		JsonData ["data"] ["race"] = _reportInfo["race"];
		JsonData ["data"] ["attacker_user_id"] = _reportInfo["attacker_user_id"];
		JsonData ["data"] ["defender_user_id"] = _reportInfo["defender_user_id"];

		
	}
	/**
	 * 
	 * 通过ID来设定头像图片
	 * 
	 **/
	public string LoadHeadPicByHeroID(int hero_id)
	{
		string str= string.Empty;
		// The last matching row's headpic is kept; with no match the result is the empty string.
		string sql = "SELECT * FROM sg_hero WHERE id = "+hero_id;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		while(qr.Step())
		{
			str=qr.GetString("headpic");
		}
		qr.Release();
		return str;
	}
	
}
