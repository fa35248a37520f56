/*
 * Fills one exchange row. It looks up the item or hero in the local SQLite database to set the
 * name, description, icon and quality colors, then gates the exchange button on the player's
 * level. A click either opens the arena's buy dialog with this row's info or shows the required
 * level.
 */
using UnityEngine;
using SimpleJSON;

public class M_ArenaExchange : ModelBase {
	public V_ArenaExchange Viewer = null;
	public C_ArenaExchange Controler = null;

	/// <summary>
	/// Level the item requires; it is kept for the tip shown when the player is below it.
	/// </summary>
	private int needlevel;
	private bool canExchange;
	private JSONNode info;

	public M_ArenaExchange(){

	}

	public void init(){
		Viewer.ExchangeBtn.onClick.Add( new EventDelegate(this, "on_ExchangeBtn_click", new EventData(this, null)));
	}

	public void setInfo(JSONNode mInfo,int level){
		info = mInfo;
		int itemtype = info["itemtype"].AsInt;
		string type = "sg_item";
		// Item type 4 is read from sg_hero and every other type from sg_item; when no row matches,
		// the name and icon stay unset.
		if(itemtype == 4){
			type = "sg_hero";
		}
		string sql = "SELECT * FROM "+type+" WHERE id = "+info["itemid"].AsInt;
		SQLiteQuery _query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		if(_query.Step()){
			JSONNode _pInfo = _query.GetOneData();
			// The name is copied into info because the buy dialog reads it from there.
			info["name"] = _pInfo["name"];
			Viewer.Prestige.text = info["cost"];
			Viewer.Name.text = _pInfo["name"];
			Viewer.Content.text = _pInfo["intro"];
			int _color = _pInfo["color"].AsInt;
			int _type = _pInfo["type"].AsInt;
			Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
			Viewer.Name.color = ColorBgUtil.getColorBgIndex(_color);

			// Type 1 switches to the equipment atlas and type 15 to the hero atlas; any other type
			// keeps the Icon's current atlas.
			if(_type == 1){
				Viewer.Icon.atlas = Viewer.EquipAtlas;
				Viewer.Icon.spriteName = _pInfo["icon1"];
			}else if(_type == 15){
				Viewer.Icon.atlas = Viewer.HeroAtlas;
				Viewer.Icon.spriteName = _pInfo["headpic"];
			}else{
				Viewer.Icon.spriteName = _pInfo["icon1"];
			}
		}
		_query.Release();
		Viewer.Nums.text = info["nums"];
		needlevel = info["level"].AsInt;
		if(needlevel > level){
			canExchange = false;
			Viewer.LevelLimit.text = needlevel.ToString();
		}else{
			canExchange = true;
			Viewer.LevelLimit.gameObject.SetActive(false);
		}

		int exchangetype = info["exchangetype"].AsInt;
		string _s;
		string nums = info["counts"];
		// exchangetype 1 and every other value pick different language strings, and both get
		// counts in $X$.
		if(exchangetype == 1){
			_s = _root.getLanguageByCode(10045);
		}else{
			_s = _root.getLanguageByCode(10046);
		}

		Viewer.NumTips.text = _s.Replace("$X$",nums);
	}

	/*兑换道具*/
	public void on_ExchangeBtn_click(EventData e){
		if(canExchange){
			(_root.MVCManagerInc.get_model("C_Arena") as M_Arena).propExchangeClick(info);
		}else{
			string tips = _root.getLanguageByCode(10047);
			SceneConfig.instance().show_systemTips(tips.Replace("$X$",needlevel.ToString()));
		}
	}
}
