/*
 * Fills one row of the guild member list from a server entry and, when the row's button is
 * pressed, passes that member's id, rank and name to the member screen.
 */
using UnityEngine;
using SimpleJSON;

public class M_GuildMemberItem : ModelBase {
	public V_GuildMemberItem Viewer;
	public C_GuildMemberItem Controler;
	
	private int memberRank;
	
	private int userid;
	private string memberName;
	
	public M_GuildMemberItem() {
	
	}
	
	public void init(){
		Viewer.JunwuBtn.onClick.Add(new EventDelegate(this,"on_junwu_click",new EventData(this,null)));
		
	}
	void on_junwu_click(){
		//军武
		(_root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember).onJunwuClick( userid, memberRank,memberName);
	}
	public void setInfo(JSONNode data){
        JSONNode userInfo=data["userinfo"];
		
		Viewer.MemberName.text=(string)userInfo["nickname"];
        Viewer.Level.text=(string)userInfo["level"];
		Viewer.Icon.spriteName =HeroUtil.getUserIconSpriteName(userInfo["gender"].AsInt);
		
		
		memberRank=data["rank"].AsInt;
		// Only the marker whose index equals the rank is shown: rank 1 shows Rank[1] and hides 0
		// and 2, and a rank outside 0-2 hides all three.
		for(int i=0;i<3;i++){
			if(i==memberRank){
				Viewer.Rank[i].SetActive(true);
			}else{
				Viewer.Rank[i].SetActive(false);
			}
		}
		
        Viewer.Power.text=(string)userInfo["strength"];
		// This text is replaced below by the online state taken from socketid.
		Viewer.MemberStatus.text=(string)data["status"];
		Viewer.LeftPlayTimes.text="20";
		
		Viewer.ArenaRanking.text=(string)data["arenaranking"];
		Viewer.PersonalContribute.text=(string)data["worths"];
		Viewer.LeftContribute.text=(string)data["worth"];
		
		 userid =data["user_id"].AsInt;
		 memberName=(string)userInfo["nickname"];
		 int userstatus=userInfo["socketid"].AsInt;
		 // socketid 0 gives grey text with language code 10175, and any other value gives green
		 // text with 10176.
		 if(userstatus ==0){
			Viewer.MemberStatus.text="[C0C0C0]"+_root.getLanguageByCode (10175);
			
		 }else{
			Viewer.MemberStatus.text="[00ff00]"+_root.getLanguageByCode (10176);
		 }
		 
		 //自己不显示 军武按钮
		 if(userid ==_root.UserInfo["user_id"].AsInt && _root.GuildInfo["teammemberinfo"]["rank"].AsInt ==2){
		 	Viewer.JunwuBtn.gameObject.SetActive(false);
		 }
    }
	
	public void Destroy(){

	}
}
