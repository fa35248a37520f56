/*
 * Fills one enemy row from server JSON and handles its revenge button. setInfo keeps the JSON for
 * the later click, writes the labels and a gender portrait into slot 0, and then calls
 * setHeroInfo. setHeroInfo looks each listed hero up in the local sg_hero table to fill up to four
 * portrait slots. A click either has the parent contest model show its tip panel or sends a type
 * "2" challenge at once.
 */
using UnityEngine;
using SimpleJSON;

public class M_ContestEnemyItem : ModelBase
{
	public C_ContestEnemyItem Controler ;
	public V_ContestEnemyItem Viewer ;
	public M_Contest ParentModeler;
	JSONNode jsonInfo;
	
	public void init ()
	{
		// The handler is bound by its method name, so renaming revenge_on_click also means
		// changing this string.
		Viewer.RevengeBtn.onClick.Add (new EventDelegate(this,"revenge_on_click",new EventData(this,null))); //报仇
	}

	public void setInfo(JSONNode jsonInfo){
		this.jsonInfo = jsonInfo;
		Viewer.Name.text = (string)jsonInfo["userinfo"]["nickname"];
		Viewer.Level.text = (string)jsonInfo["userinfo"]["level"];
		Viewer.Strength.text = (string)jsonInfo["userinfo"]["strength"]; 
		int stars = jsonInfo["userinfo"]["stars"].AsInt;
		int gender = jsonInfo["userinfo"]["gender"].AsInt;
		Viewer.IconBgs [0].spriteName = HeroUtil.getEquipIconBgSprite(stars);
		Viewer.Icons [0].spriteName = HeroUtil.getUserIconSpriteName(gender);

		JSONNode userinfo = jsonInfo["userinfo"];
		setHeroInfo(userinfo);
	}

	public void setHeroInfo(JSONNode userinfo){
		JSONArray heroIdArr = userinfo ["hero_ids"] as JSONArray;
		int gender = userinfo ["gender"].AsInt;
		int dressId = userinfo ["dress_id"].AsInt;
		int heroId = userinfo ["hero_id"].AsInt;
		
		// Only the first four hero ids are shown; six ids fill slots 0 to 3. Icons and IconBgs
		// must have at least that many entries.
		int heroSize = heroIdArr.Count > 4 ? 4 : heroIdArr.Count;
		for(int i=0; i<heroSize; i++) {
			JSONNode json = heroIdArr [i];
			int heroID = json.AsInt;
			string sql = "SELECT * FROM sg_hero WHERE id=" + heroID;
			SQLiteQuery qr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
			int count = 0;
			while(qr.Step()){
				string headpic = qr.GetString ("headpic".ToString ());				
				int stars = int.Parse (qr.GetString ("stars"));
				int color = int.Parse (qr.GetString ("color"));	
				
				// The dress portrait replaces the headpic only for the hero whose id equals
				// hero_id. A row found for slot 0 overrides the gender icon set in setInfo.
				if (dressId > 0){
					if(heroID==heroId){
						Viewer.Icons [i].spriteName = HeroIconUtil.getHeadPicByOther (dressId,gender,_root);
					}else{
						Viewer.Icons [i].spriteName = headpic;
					}
				} else {
					Viewer.Icons [i].spriteName = headpic;
				}
				
				Viewer.Icons [i].transform.parent.gameObject.SetActive (true);
				Viewer.IconBgs [i].spriteName = ColorBgUtil.getBgColor1ByIndex (color);		
				count ++;
			}
			qr.Release ();
		}		
	}
	/// <summary>
	/// 报仇事件
	/// </summary>
	private void revenge_on_click(){
		// With no free attempts left but paid ones remaining, the target is stored on the parent
		// so the tip panel can confirm first. Every other case, including both counts at zero,
		// sends the request straight away.
		if (ParentModeler.freeTimesRemain == 0 && ParentModeler.buyTimesRemain != 0) {
			ParentModeler.type = "2";		
			ParentModeler.jsonInfo_playerInfo = jsonInfo;
			ParentModeler.showTipPanel();
		}else {
			ParentModeler.sendChallengeRequest("2",jsonInfo);
		}
	}
}
