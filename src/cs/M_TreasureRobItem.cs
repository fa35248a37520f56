/*
 * Drives one opponent row in the treasure rob list. setInfo fills name, level, a colored chance
 * text and up to three hero portraits from the row's JSON, and keeps that JSON for the click
 * handlers. A single rob goes through a new battle proxy control, and a ten-rob request goes
 * straight to the socket. Both store their request on the rob list model first. parent must be set
 * before setInfo or any click, since both read the piece info two levels up.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class M_TreasureRobItem : ModelBase
{
	public V_TreasureRobItem Viewer;
	public C_TreasureRobItem Controler;
	private JSONNode amyInfo;

	public M_TreasureRobList parent;

	// Use this for initialization
	public void init(){
		Viewer.RobBtn.onClick.Add (new EventDelegate(this, "on_RobBtn_click", new EventData (this)));
		Viewer.RobTenBtn.onClick.Add (new EventDelegate(this, "on_RobTenBtn_click", new EventData (this)));
	}

	public void setInfo(JSONNode info){
		amyInfo = info;
		Viewer.Name.text = info["nickname"];
		Viewer.Level.text = info ["level"];

		bool isNpc = info ["isnpc"].AsBool;
		if(isNpc){
			// For NPC rows the chance text depends on the stars of the piece being robbed; non-NPC
			// rows always use color 5 with text 10497.
			int stars = parent.parent.pieceItemInfo["stars"].AsInt;
			if(stars == 3){
				Viewer.Probability.text = _root.getTextColorByStars(4) + _root.getLanguageByCode(10494);

			}else if(stars == 4){
				Viewer.Probability.text = _root.getTextColorByStars(3) + _root.getLanguageByCode(10495);

			}else{
				Viewer.Probability.text = _root.getTextColorByStars(3) + _root.getLanguageByCode(10496);
			}

		}else{
			Viewer.Probability.text = _root.getTextColorByStars(5) + _root.getLanguageByCode(10497);
		}

		// The hero ids are turned into portraits by setLineup.
		JSONArray heros = info["hero_ids"] as JSONArray;
		setLineup(heros);
	}

	private void setLineup(JSONArray heroids){
		int count = heroids.Count;

		int i;

		// Each id is wrapped in single quotes with inner quotes doubled, so abc'd becomes 'abc''d'
		// and stays one SQL string literal; a null id becomes ''.
		string[] heroId = new string[count];
		for(i = 0; i < count; i++){
			string id = heroids[i];
			heroId[i] = "'" + (id ?? string.Empty).Replace("'", "''") + "'";
		}
		
		string heroIdStr = string.Join(",", heroId);
		
		// Portrait order follows gender descending, not the order of hero_ids.
		string sql = "SELECT headpic,stars,color FROM sg_hero WHERE id IN( " + heroIdStr + ") ORDER BY gender desc";
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		i = 0;
		// Only the first three rows fill slots, but i keeps counting so the loop below starts
		// after the last filled slot; with two heroes slot 2 is hidden, with five none is.
		while (qr.Step()){
			if(i< 3){
				int star = int.Parse(qr.GetString("stars"));
				int colors = int.Parse(qr.GetString("color"));
				Viewer.Icons[i].spriteName = qr.GetString("headpic");
				Viewer.IconBgs[i].spriteName = ColorBgUtil.getBgColor1ByIndex(colors);
				Viewer.Icons[i].transform.parent.gameObject.SetActive(true);
			}
			i++;
		}
		qr.Release();
		
		for(; i<3; i++){
			Viewer.Icons[i].transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Registers a fresh C_BattleProxy under its name, then sends it a round 1 request coded 27-3
	/// with this row's opponent and the selected piece.
	/// </summary>
	public void on_RobBtn_click(EventData e){
		C_BattleProxy battleProxy = new C_BattleProxy();
		_root.MVCManagerInc.add_control("C_BattleProxy", battleProxy);
		JSONNode data = new JSONClass();
		data ["code"] = "27-3";
		data ["round"].AsInt = 1;
		data ["item_id"] = parent.parent.pieceItemInfo["id"];
		data ["army_id"] = amyInfo["id"];
		data ["level"] = amyInfo["level"];
		data ["nickname"] = amyInfo["nickname"];
		data ["power"] = string.Empty;
		data ["currentIndex"].AsInt  = (_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).getCurrentIndex();
		// isnpc is sent as 1 or 0 rather than a bool.
		data ["isnpc"].AsInt = amyInfo["isnpc"].AsBool?1:0;
		
		//存储战斗协议格式
		(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setBattleParam (data);
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
		
		// checkNextNode is posted asynchronously after the battle request is sent.
		EventCenter.instance().asyn_send (this, "checkNextNode", null);
	}

	public void on_RobTenBtn_click(EventData e){
		// Ten robs need level 38 or more, or VIP 3 or more; level 20 with VIP 3 passes, level 37
		// with VIP 2 gets tip 11031.
		if(_root.UserInfo["level"].AsInt >= 38 || _root.UserInfo["vip"].AsInt >= 3){

			// Unlike the single rob, the fields sit under a nested data object and count goes as
			// the string 10.
			JSONNode param = new JSONClass();
			param["code"] = "27-3";
			param["data"] = new JSONClass();
			param["data"]["count"] = "10";
			param["data"]["item_id"] = parent.parent.pieceItemInfo["id"];
			param["data"]["army_id"] = amyInfo["id"];
			param["data"]["level"] = amyInfo["level"];
			param["data"]["isnpc"].AsInt = amyInfo["isnpc"].AsBool?1:0;
			
			//存储战斗协议格式
			(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setBattleParam (param);
			_root.NetProxyInc.send_to_socket_php(param,true);

		}else{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11031));
		}
	}
}
