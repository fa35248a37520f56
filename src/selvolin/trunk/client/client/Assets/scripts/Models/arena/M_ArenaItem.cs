/*
 * Drives one arena row. setInfo fills rank, coin, level, name, prestige and up to four hero icons,
 * and picks challenge or ranking styling by mType. The fight button starts a battle through a
 * registered C_BattleProxy. The lineup button asks the server for the player's squad after
 * flagging M_Arena to accept the answer.
 */
using UnityEngine;
using SimpleJSON;

public class M_ArenaItem : ModelBase {
	public V_ArenaItem Viewer = null;
	public C_ArenaItem Controler = null;

	private int user_id;
	private bool isNPC;
	private JSONNode userinfo;

	public M_ArenaItem(){

	}

	public void init(){
		Viewer.FightBtn.onClick.Add( new EventDelegate(this, "on_FightBtn_click", new EventData(this, null)));
		Viewer.LineUpBtn.onClick.Add( new EventDelegate(this, "on_LineUpBtn_click", new EventData(this, null)));
	}

	public void on_FightBtn_click(EventData e){
		C_BattleProxy _proxy = new C_BattleProxy ();
		_root.MVCManagerInc.add_control("C_BattleProxy", _proxy);
		JSONNode _data = new JSONClass();
		// The battle request uses code 28-5 with round 1, plus the opponent's id, nickname,
		// strength and an NPC flag of 1 or 0.
		_data["code"] = "28-5";
		_data["round"].AsInt = 1;
		_data["user_id"].AsInt = user_id;
		_data["nickname"] = userinfo["nickname"];
		_data["power"] = userinfo["strength"];
		_data["isnpc"] = isNPC?"1":"0";
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", _data);
	}

	public void on_LineUpBtn_click(EventData e){

		// NPC opponents have no lineup to fetch, so only a tip is shown.
		if(isNPC){
			StringUtil.showSystemTip(11036);
			return ;
		}

		(_root.MVCManagerInc.get_model("C_Arena") as M_Arena).viewOtherSquadListen = true;

		// The flag is raised before sending so that Php_18_20 accepts the reply.
		JSONNode json = new JSONClass();
		json["code"] = "18-20";
		json["data"] = new JSONClass();
		json["data"]["user_id"] = user_id.ToString();
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	public void setInfo(JSONNode info,int rank,int mType){
		user_id = info["user_id"].AsInt;
		userinfo = info["userinfo"];
		Viewer.Ranking.text = info["tranking"];
		Viewer.Coin.text = info["coin"];
		Viewer.Level.text = info["userinfo"]["level"];
		Viewer.Name.text = info["userinfo"]["nickname"];
		Viewer.Prestige.text = _root.getLanguageByCode(10041) + "*"+info["prestige"];
		// Challenge rows never show the lineup button, and the player's own row turns green and
		// cannot be fought. Ranking rows never show the fight button and color the top three
		// places.
		if(mType == 1){
			Viewer.LineUpBtn.gameObject.SetActive(false);
			if(rank == info["tranking"].AsInt){
				Viewer.Bg.color = new Color(162f/255,1f,162f/255);
				Viewer.FightBtn.gameObject.SetActive(false);
			}
		}else{
			Viewer.FightBtn.gameObject.SetActive(false);
			int _tr =info["tranking"].AsInt;
			setBgColor(_tr);
		}

		setIconInfo(info["herolist"] as JSONArray,userinfo);
		// isNPC is set here, after the icons, and is read only on later clicks.
		isNPC = info["isnpc"].AsInt == 1;
	}

	private void setBgColor(int rank){
		switch(rank){
		case 1:
			Viewer.Bg.color = new Color(255f/255,90f/255,90f/255);
			break;
		case 2:
			Viewer.Bg.color = new Color(255f/255,139f/255,242f/255);
			break;
		case 3:
			Viewer.Bg.color = new Color(99f/255,229f/255,1f);
			break;
		default:
			Viewer.Bg.color = new Color(1f,1f,1f);
			break;
		}
	}

	private void setIconInfo(JSONArray iconlist,JSONNode userdata){
		// At most four heroes are drawn. A hero matching the user's hero_id takes the dressed head
		// picture when dress_id is positive. Slots past the list hide their backgrounds: with two
		// heroes, slots 2 and 3 are hidden.
		int len = iconlist.Count;
		len = Mathf.Min(len,4);
		int dress_id = userdata["dress_id"].AsInt;
		string hero_id = userdata["hero_id"].Value;
		int i = 0;
		for(;i<len;i++){
			string id = iconlist[i];
			Hero _hero = _root.heroService.LoadSampleById(id);
			if(dress_id > 0 && (_hero.getId().Equals(hero_id) || _hero.getId().Equals(hero_id))){
				Viewer.Icons[i].spriteName = HeroIconUtil.getHeadPicByOther(dress_id,userdata["gender"].AsInt,_root);
			}else{
				Viewer.Icons[i].spriteName = _hero.getHeroIcon();
			}

			Viewer.IconBgs[i].spriteName = ColorBgUtil.getBgColor1ByIndex(_hero.getColor());
		}
		for(;i<4;i++){
			Viewer.IconBgs[i].gameObject.SetActive(false);
		}
	}
}
