/*
 * Wraps a hero as template data (SampleData or setData) and bag data (BackData or setBackData),
 * plus a locally held lock, name and four stats Hp, Att, Wf and Ff. Template getters read fields
 * by key. Most bag getters return a default such as -1, 0, 1 or null when no bag data is set.
 * setForwardlevel, setLevel and setDressdata write into the bag node itself, so bag data must be
 * set before they are called. The evolution helpers parse the heroevolution string through
 * StringUtil into a list of string arrays with repeats removed.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;

public class Hero
{
		private JSONNode data;
		
		//背包中 武将数据
		private JSONNode backData;
		
		/// <summary>
		/// Backs the Lock property only; getLockon reads the lockon field from bag data instead.
		/// </summary>
		private int lockon;
		private String name;
		/// <summary>
		/// The four stats start at -1 and keep that value until their property is assigned.
		/// </summary>
		private double hp = -1;
		private double att = -1;
		private double wf = -1;
		private double ff = -1;
		
		//强化数据
		private float forwardlevel; //强化等级
		private float strengthlevel; 	//锻炼等级
		private float forwardcoppers; //强化所需基本铜钱
		private float strengthcoppers; 	//锻炼所需基本铜钱
		private float strengthexps; //锻炼所需基本经验
		private float strengthexp; 	//当前武将的有的经验
		private float starlevel = 0; 	//升星等级
		private float position; 	//当前上阵表示
		
		/**
		 * 构造方法 	
		 */
		public Hero() { 
		}
		
		public JSONNode SampleData {
			get{
				return data;
			}
			set{
				this.data = value;
			}
		}
		
		public JSONNode BackData {	//获取背包中的武将数据
			get{
				return backData;
			}
			set{
				this.backData = value;
			}
		}
		
		public int Lock {
			get{
				return lockon;
			}
			set{
				this.lockon = value;
			}
		}
		
		public int getNext_hero_id(){
			return data["next_hero_id"].AsInt;
		}
		
		public  String getHeroevolution(){
			return data["heroevolution"];
		}
		
		public double Hp {
			set{
				this.hp = value;
			}
			get{
				return hp;
			}
		}
		
		public int getType(){
			return data["type"].AsInt;
		}
		
		public double Att {
			set{
				this.att = value;
			}
			get{
				return att;
			}
		}
		
		public double Wf {
			set{
				this.wf = value;
			}
			get{
				return wf;
			}
		}
		public double Ff {
			set{
				this.ff = value;
			}
			get{
				return ff;
			}
		}
		

       public void setData(JSONNode _data){
				this.data = _data;
			}
		
		public int getSellexp(){
			return data["sellexp"].AsInt;
		}
		
		public String getId(){
			return data["id"];
		}
		
		public  String getName(){
			return data["name"];
		}
		
		/// <summary>
		/// Returns the locally set name only when the bag position is 0. Position -1 (no bag data)
		/// or any other position gives an empty string.
		/// </summary>
		public  String getRoleName(){
			if(getPosition()==0){
				return this.name;
			}
			return "";
		}
		
		public  void setName(String _name){
		this.name = _name;
		}
		
		public float getQuality(){
			return data["quality"].AsFloat;
		}
		
		public  int getHeroprofit(){
			return data["heroprofit"].AsInt;
		}
		
		public  float getMagicaldefensegrow(){
			return data["magicaldefensegrow"].AsFloat;
		}
		
		public float getPhysicaldefensegrow(){
			return data["physicaldefensegrow"].AsFloat;
		}
		
		public float getMagicaldefensebase(){
			return data["magicaldefensebase"].AsFloat;
		}
		
		public float getPhysicaldefensebase(){
			return data["physicaldefensebase"].AsFloat;
		}
		
		public float getAttackbase(){
			return data["attackbase"].AsFloat;
		}
		
		public int getSellcopper(){
			return data["sellcopper"].AsInt;
		}
		
		public String getIntro(){
			return data["intro"];
		}
		
		public float getCommand(){
			return data["command"].AsFloat;
		}
		
		public float getForce(){
			return data["force"].AsFloat;
		}
		
		public float getWisdom(){
			return data["wisdom"].AsFloat;
		}
		
		public String getHeadpic(){
			return data["headpic"];
		}
		
		public String getTalentstep(){
			return data["talentstep"];
		}
		
		public String getQuanjiangpic2(){
			return data["quanjiangpic2"];
		}
		
		/// <summary>
		/// A null argument is ignored; a non-null one overwrites the field inside the template node
		/// itself.
		/// </summary>
		public void setQuanjiangpic2(String pic){
			if(pic!=null){
				data["quanjiangpic2"].Value=pic;
			}
		}
		
		public int getColor(){
			return data["color"].AsInt;
		}
		
		public float getHealthfactor1(){
			return data["healthfactor1"].AsFloat;
		}
		
		public float getHealthfactor2(){
			return data["healthfactor2"].AsFloat;
		}
		
		public String getProfitIds(){
			return data["profit_ids"];
		}
		
		public int getStars(){
			return data["stars"].AsInt;
		}
		
		public String getNormalskill(){
			return data["normal_skill_id"];
		} 
		
		public String getAngryskill(){
			return data["angry_skill_id"];
		}
		
		public String getHeroIcon(){
			return data["headpic"];
		}
		
		public String getZhanJiangPic(){
			return data["zhanjiangpic"];
		}
		
		public String getForwardstep(){
			return data["forwardstep"];
		}
		
		public int getNation(){
			return data["nation"].AsInt;
		}
		
		//背包数据
		public int getPosition(){
			if(null!=backData){
				return backData["position"].AsInt;
			}
			return -1;
		}
		
		public int getStarlevel(){
			if(null!=backData){
				return backData["starlevel"].AsInt;
			}
			return 0;
		}
		
		public JSONNode getDestinydata(){
			if(null!=backData){
				return backData["destinydata"];
			}
			return null;
		}
		
		public JSONNode getEquipdata(){
			if(null!=backData){
				return backData["equipdata"];
			}
			return null;
		}
		
		public JSONNode getTreasuredata(){
			if(null!=backData){
				return backData["treasuredata"];
			}
			return null;
		}
		
		public JSONNode getFightsouldata(){
			if(null!=backData){
				return backData["fightsouldata"];
			}
			return null;
		}
		
		//武将的装扮
		public JSONNode getDressdata(){
			if(null!=backData){
				return backData["dressdata"];
			}
			return null;
		}
		
		/// <summary>
		/// Copies the dressdata child of the given node, not the node itself, into bag data. Bag
		/// data must already be set.
		/// </summary>
		public void setDressdata(JSONNode data){
			if(data!=null){
				backData["dressdata"]=data["dressdata"];
			}
		}
		
		public int getForwardlevel(){
			if(null!=backData){
				return backData["forwardlevel"].AsInt;
			}
			return 0;
		}
		
		/// <summary>
		/// Stores the level as a string, which getForwardlevel parses back with AsInt; for example,
		/// 5 becomes "5" and reads back as 5.
		/// </summary>
		public void setForwardlevel(int level){
			backData["forwardlevel"] = level.ToString();
		}
		
		/// <summary>
		/// Defaults to 1 without bag data, while getForwardlevel defaults to 0.
		/// </summary>
		public int getStrengthlevel(){
			if(null!=backData){
				return backData["strengthlevel"].AsInt;
			}
			return 1;
		}
		
		public int getForwardcoppers(){
			return backData["forwardcoppers"].AsInt;
		}
		
		public int getLockon(){
			if(null!=backData){
				return backData["lockon"].AsInt;
			}
			return -1;
		}
		
		/// <summary>
		/// The id goes through AsInt and back to a string, so the result is a number string rather
		/// than the raw field.
		/// </summary>
		public String getBackId(){
			if(null!=backData){
				return backData["id"].AsInt+"";
			}
			return "-1";
		}
		
		public int getStrengthcoppers(){
			return backData["strengthcoppers"].AsInt;
		}

		public int getStrengthexps(){
			return backData["strengthexps"].AsInt;
		}

		public int getStrengthexp(){
			return backData["strengthexp"].AsInt;
		}
		
		/// <summary>
		/// Writes strengthlevel as a string, which getStrengthlevel reads back.
		/// </summary>
		public void setLevel(int _newLevel){
			backData["strengthlevel"] = _newLevel.ToString();
		}
		
		public void setBackData(JSONNode _backData){
			this.backData = _backData;
		}
		
		/// <summary>
		/// Reparses heroevolution on every call. str2Array splits it into string arrays, and
		/// RemoveRepeater drops repeated entries.
		/// </summary>
		public ArrayList getHeroEvolutionList(){
			String[][] evolutionArr = StringUtil.str2Array(this.getHeroevolution());
			ArrayList list = StringUtil.RemoveRepeater(evolutionArr);
			return list;
		}
		
		public int getHeroEvolutionCount(){
			return getHeroEvolutionList().Count;
		}
		
		/// <summary>
		/// Takes the second element of the last evolution entry as the final target id and returns
		/// true when this hero's template id differs from it. For example, a last entry
		/// ["a","1003"] with id "1001" gives true. The list must not be empty, or arr.Count-1 is
		/// negative and the index throws.
		/// </summary>
		public bool isHasNextEvolution(){
			ArrayList arr = this.getHeroEvolutionList();
			string tagId = (arr[arr.Count-1] as string[])[1];
			return data["id"].Value != tagId;
		}
}
