/*
 * Wraps one equipment item as two SimpleJSON nodes: template data set by setData, with fields such
 * as name, icons, color and costs, and per-player bag data set by setBackData, with fields such as
 * bag id, hero, count and levels. Getters read fields by key. Several bag getters return a default
 * such as -1 or 0 when no bag data is set, and the level getters fall back to values stored by
 * their setters. The description, bonus text, selection flag and index are local values the caller
 * sets and reads back.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class Goods
{
		//装备基本属性
		private JSONNode data;
		
		//装备的背包数据
		private JSONNode backData;
		
		//装备描述
		private String des;
		
		//装备加成
		private String bouns;
		
		//标记是否被选中
		private bool select;
		
		//当前装备的强化等级
		private int strengthlevel;
		
		//当前装备的锻炼等级
		private int forwardlevel;
		
		static public String NoneStr="";
		
		/// <summary>
		/// Starts as an empty string, and setIndex ignores null, so getIndex never returns null.
		/// </summary>
		private String index = "";
		
		/**
		 * 构造方法 	
		 */
		public Goods()
		{ 
		}
		
		public void setData(JSONNode _data)
		{
			this.data = _data;
		}
		
		public void setBackData(JSONNode _backData)
		{
			this.backData = _backData;
		}
		
		public void setDes(String str)
		{
			des = str;
		}
		
		public String getDes()
		{
			return des;
		}
		
		/// <summary>
		/// Reads bag data with no null check, so setBackData must be called first; getBackId
		/// returns the same key as a string.
		/// </summary>
		public int getId(){
			return backData["id"].AsInt;
		}
		
		public int getColor(){
			return data["color"].AsInt;
		}
		
		public int getItemId(){
			return data["id"].AsInt;
		}
		
		public String getIntro(){
			return data["intro"];
		}
		
		public int getSuit_id()
		{
			return data["suit_id"].AsInt;
		}
		
		public int getCombineneeds()
		{
			return data["combineneeds"].AsInt;
		}
		
		public int getSellcoppper()
		{
			return data["sellcopper"].AsInt;
		}
		
		public int getWash_id()
		{
			return data["wash_id"].AsInt;
		}
		
		/// <summary>
		/// Returns -1 when no bag data is set; otherwise returns the hero_id field as an int.
		/// </summary>
		public int getHeroId(){
			if(null!=backData){
				return backData["hero_id"].AsInt;
			}
			return -1;
		}
		
		public String getDropIds(){
			return data["drop_point_ids"].Value;
		}
		
		public int getType(){
			return data["type"].AsInt;
		}
		
		public int getCategory(){
			return data["category"].AsInt;
		}
		
		public String getStrength_fee_id(){
			return data["strength_fee_id"];
		}
		
		/// <summary>
		/// Returns 0 when no bag data is set, the same as getStrengthexp below.
		/// </summary>
		public int getStrengthexps(){
			if(null!=backData){
				return backData["strengthexps"].AsInt;
			}
			return 0;
		}
		
		public int getStrengthexp(){
			if(null!=backData){
				return backData["strengthexp"].AsInt;
			}
			return 0;
		}
		
		public int getStrengthcoppers(){
			return backData["strengthcoppers"].AsInt;
		}
		
		public int getConsume_id(){
			return data["consume_id"].AsInt;
		}
		
		public int getStars(){
			return data["stars"].AsInt;
		}
		
		public int getQuality(){
			return data["quality"].AsInt;
		}
		
		public String getName(){
			return data["name"];
		}
		
		public String getSmallIcon(){
			return data["icon1"];
		}
		
		public String getBigIcon(){
			return data["icon2"];
		}
		
		/// <summary>
		/// A SimpleJSON lookup of a missing key compares equal to null, so an absent abilitydata
		/// gives an empty string instead of a null-like node.
		/// </summary>
		public String getAbilitydata(){
			if(data["abilitydata"]==null){
				return "";
			}
			return data["abilitydata"];
		}
		
		public String getLevelupId(){
			return data["levelup_id"];
		}
		
		public int getSellexp(){
			return data["sellexp"].AsInt;
		}
		
		/// <summary>
		/// Bag data wins when it is present. Otherwise the value from setStrengthLevel is returned,
		/// or 0 if that was never called; for example, with no bag data, setStrengthLevel(3) makes
		/// this return 3.
		/// </summary>
		public int getStrengthlevel(){
			if(null!=backData){
				return backData["strengthlevel"].AsInt;
			}
			return strengthlevel;
		}
		
		/// <summary>
		/// Same fallback as getStrengthlevel, using the value from setForwardLevel.
		/// </summary>
		public int getForwardlevel(){
			if(null!=backData){
				return backData["forwardlevel"].AsInt;
			}
			return forwardlevel;
		}
		
		/// <summary>
		/// Returns the raw id string, or "-1" when no bag data is set.
		/// </summary>
		public String getBackId(){
			if(null!=backData){
				return backData["id"];
			}
			return "-1";
		}
		
		public int getCount(){
			if(null!=backData){
				return backData["count"].AsInt;
			}
			return 0;
		}
		
		public String getWashdata(){
			return backData["washdata"];
		}
		
		public void setBouns(String _str){
			bouns = _str;
		}
		
		public String getBouns(){
			return bouns;
		}
		
		public String getCombineId(){
			return data["combine_id"];
		}
		
		public void setStrengthLevel(int _newLevel){
			strengthlevel = _newLevel;
		}
		
		public void setForwardLevel(int _newLevel){
			forwardlevel = _newLevel;
		}
		
		public void setSelected(bool isSelect){
			select = isSelect;
		}
		
		public bool isSelected(){
			return select;
		}
		
		/// <summary>
		/// A null argument is ignored and the previous index is kept.
		/// </summary>
		public void setIndex(String index){
			if(index!=null){
				this.index=index;
			}
		}
		
		public String getIndex(){
			return index;
		}
}
