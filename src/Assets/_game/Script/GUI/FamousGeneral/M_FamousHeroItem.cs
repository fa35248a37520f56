/*
 * Fills one hero entry from a JSON record plus that hero's sg_hero database row, and on a tap
 * passes the hero to the famous-general model and closes the general list.
 */
using UnityEngine;
using SimpleJSON;

public class M_FamousHeroItem : ModelBase {
	public V_FamousHeroItem Viewer;
	public C_FamousHeroItem Controler;

	/// <summary>
	/// Holds star_id from the last setInfo call; it stays 0 until then.
	/// </summary>
	private int heroId;
	public M_FamousHeroItem(){
	}

	public void init(){
		Viewer.HeroPicClick.onClick.Add (new EventDelegate(this, "on_HeroPic_click",new EventData(this)));
	}
	
	public void Destroy(){
	}

	public void setInfo(JSONNode info)
	{
		Viewer.HeroFavor.text=info["starlevel"];
		heroId=info["star_id"].AsInt;
		JSONNode heroInfo;
		string querySelect="SELECT * FROM sg_hero WHERE id ="+heroId; 
		SQLiteQuery _Qr = new SQLiteQuery (_root.ConnDBInc.DB, querySelect);
		// With no matching row the name, picture and background are left unchanged.
		while (_Qr.Step()) {
			heroInfo = _Qr.GetOneData();
			int color=heroInfo["color"].AsInt;
			Viewer.HeroName.text=ColorBgUtil.getNameColorBgIndex(color)+(((string)heroInfo["name"]));
			Viewer.HeroPic.spriteName=(string)heroInfo["headpic"];
			Viewer.HeroBg.spriteName=ColorBgUtil.getBgColor1ByIndex(color);
		}
		_Qr.Release ();
	}

	public void on_HeroPic_click(EventData e){
		GameObject.Find("FamousGeneral").GetComponent<M_FamousGeneral>().setSelectedHeroShow(heroId);
		_root.MVCManagerInc.del_control ("C_GeneralList");
	}
}
