/*
 * Fills one ranking row. setInfo picks a background from the row position, then sends the row JSON
 * to one of eight fillers chosen by ranking type 1–8, each writing rank, level, names and a
 * score-like value into the generic Mid and Right labels in its own layout. Most fillers store the
 * row's userinfo node first, and setIcon then writes head sprite, stars and color into it, so that
 * node must be set before setIcon runs. Clicking the icon opens the own-profile control when
 * userinfo's user_id equals the logged-in user's, else a C_IconInfo panel seeded with userinfo.
 */
using UnityEngine;
using SimpleJSON;

//排行榜条
public class M_RankingItem : ModelBase
{
	public V_RankingItem Viewer = null;

	public C_RankingItem Controler = null;
	

	/// <summary>
	/// The current row's userinfo node; setIcon adds headpic, stars and color to it, and
	/// on_IconClick reads its user_id.
	/// </summary>
	private JSONNode userinfo;
	//---------------------------初始化------------------------
	public void init(){
		if(Viewer.IconClick != null)Viewer.IconClick.onClick.Add(new EventDelegate(this,"on_IconClick",new EventData(this)));
	}
	//------------------------------------头像点击-----------
	public void on_IconClick(EventData e){
		// Equal ids mean the row is the logged-in player; otherwise C_IconInfo is added to the
		// manager first and only then given this row's userinfo.
		if(userinfo["user_id"].AsInt == _root.UserInfo["user_id"].AsInt){
			C_UserInfo cUserInfo = new C_UserInfo();
			_root.MVCManagerInc.add_control("C_UserInfo",cUserInfo);
		}else{
			C_IconInfo iconInfo = new C_IconInfo();
			_root.MVCManagerInc.add_control("C_IconInfo",iconInfo);
			iconInfo.Modeler.setInfo(userinfo);
		}
	}
	//--------------------------------------设置信息---------------------
	//1-战力排行 2-等级排行 3-军团排行 4-副本挑战排行 5-千层塔排行 6-竞技排行 7-灵兽排行 8-校场排行
	public void setInfo(JSONNode info,int mType,int mIndex){
		// mIndex is the zero-based list position: 0, 1 and 2 each get their own sprite, while for
		// example mIndex 5 keeps the prefab sprite and only has Bg's color changed.
		switch(mIndex){
			case 0:
				Viewer.Bg.spriteName = "ban_024";
			break;
			case 1:
				Viewer.Bg.spriteName = "ban_023";
			break;
			case 2:
				Viewer.Bg.spriteName = "ban_022";
			break;
			default:
				Viewer.Bg.color = Color.blue;
			break;
		}

		// Types outside 1–8 leave every label as it was; only the background above changes.
		switch(mType){
			case 1:
				setFightInfo(info);
			break;
			case 2:
				setLevelInfo(info);
			break;
			case 3:
				setGuildInfo(info);
			break;
			case 4:
				setCopyInfo(info,mIndex);
			break;
			case 5:
				setTowerInfo(info,mIndex);
			break;
			case 6:
				setArenaInfo(info,mIndex);
			break;
			case 7:
				setPetInfo(info,mIndex);
			break;
			case 8:
				setContestInfo(info,mIndex);
			break;
		}
	}
		
	//战力
	private void setFightInfo(JSONNode info){
		userinfo = info["userinfo"];
		// Fight and level rows show the server's rank field, while types 4–8 show mIndex + 1
		// instead, so the row at mIndex 0 reads 1.
		Viewer.Ranking.text = info["rank"].Value;

		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;
		Viewer.RightLabel1.text = info["userinfo"]["strength"].Value;
		
		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);

		Viewer.MidLabel2.text = HeroUtil.getUserNameColor(gender) + info["userinfo"]["nickname"].Value;

		userinfo["user_id"] = info["userinfo"]["user_id"];
	}

	private void setLevelInfo(JSONNode info){
		userinfo = info["userinfo"];
		Viewer.Ranking.text = info["rank"].Value;
		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;

		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);

		Viewer.MidLabel2.text = HeroUtil.getUserNameColor(gender) + info["userinfo"]["nickname"].Value;

		userinfo["user_id"] = info["userinfo"]["user_id"];
	}

	private void setGuildInfo(JSONNode info){
		Viewer.Ranking.text = info["rank"].Value;
		Viewer.MidLabel1.text = info["level"].Value;
		Viewer.MidLabel2.text = info["name"].Value;
		Viewer.MidLabel3.text = info["userinfo"]["nickname"].Value;
		Viewer.RightLabel1.text = info["strength"].Value;

	}

	private void setCopyInfo(JSONNode info,int mIndex){
		userinfo = info["userinfo"];
		Viewer.Ranking.text = (mIndex + 1).ToString();

		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);

		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;
		Viewer.MidLabel2.text = HeroUtil.getUserNameColor(gender) + info["userinfo"]["nickname"].Value;
		Viewer.MidLabel3.text = info["userinfo"]["strength"].Value;
		Viewer.RightLabel1.text = info["stars"].Value;
		
		// The copy name comes from the local sg_copy table by copy_id; with no matching row
		// RightLabel2 keeps its previous text.
		string strSql = "SELECT name FROM sg_copy WHERE id = " + info["copy_id"].AsInt;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,strSql);
		if(query.Step()){
			Viewer.RightLabel2.text = query.GetString("name");
		}
		query.Release();
	}

	private void setTowerInfo(JSONNode info,int mIndex){
		userinfo = info["userinfo"];

		Viewer.Ranking.text = (mIndex + 1).ToString();

		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);
		
		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;
		Viewer.MidLabel2.text = HeroUtil.getUserNameColor(gender) + info["userinfo"]["nickname"].Value;

		// Highest tower id followed by the localized text for code 10431.
		Viewer.RightLabel1.text = info["max_tower_id"].Value + _root.getLanguageByCode(10431);
	}

	private void setArenaInfo(JSONNode info,int mIndex){
		userinfo = info["userinfo"];

		Viewer.Ranking.text = (mIndex + 1).ToString();
		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;

		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);

		Viewer.MidLabel2.text = HeroUtil.getUserNameColor(gender) + info["userinfo"]["nickname"].Value;
		Viewer.RightLabel1.text = (string)info["userinfo"]["strength"];

		userinfo["user_id"] = info["userinfo"]["user_id"];
	}

	private void setPetInfo(JSONNode info,int mIndex){
		userinfo = info["userinfo"];
		Viewer.Ranking.text = (mIndex + 1).ToString();
		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;

		// In this layout MidLabel2 holds the pet name from sg_pet and RightLabel2 the owner's
		// nickname, unlike the player layouts where MidLabel2 holds the coloured nickname.
		Viewer.RightLabel2.text = info["userinfo"]["nickname"].Value;
		int pet_id = info["pet_id"].AsInt;
		string strSql = "SELECT name FROM sg_pet WHERE id = " + pet_id;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,strSql);
		if(query.Step()){
			Viewer.MidLabel2.text = query.GetString("name");
		}
		query.Release();
		// Strength here is read from the row itself, not from userinfo.
		Viewer.MidLabel3.text = info["strength"].Value;

		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);

		userinfo["user_id"] = info["userinfo"]["user_id"];
	}

	private void setContestInfo(JSONNode info,int mIndex){
		userinfo = info["userinfo"];
		Viewer.Ranking.text = (mIndex + 1).ToString();

		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;

		setIcon(gender,heroId);

		Viewer.MidLabel1.text = info["userinfo"]["level"].Value;
		Viewer.MidLabel2.text = HeroUtil.getUserNameColor(gender) + info["userinfo"]["nickname"].Value;
		Viewer.RightLabel1.text = info["score"].Value;
	}

	/// <summary>
	/// Looks up role data by hero id, stores the gender-based head sprite and the role's stars and
	/// color into userinfo, then shows that sprite; IconBg changes only when the role data has a
	/// color entry, which ColorBgUtil maps to a background sprite.
	/// </summary>
	private void setIcon(int gender,int heroid){
		JSONNode temp = HeroUtil.getRoleUserInfoByHeroId(heroid);
		
		userinfo["headpic"] = HeroUtil.getUserIconSpriteName(gender);
		userinfo["stars"] = temp["stars"];
		userinfo["color"] = temp["color"];
	
		Viewer.Icon.spriteName = userinfo["headpic"].Value;

		if(temp["color"] != null){
			int color = temp["color"].AsInt;			
			Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
		}
	}
}
