/*
 * Holds one reward payload. init splits it into hero, item and pet arrays and a resource node,
 * passes heroes to heroService and items to BagDataInc, copies the final resource totals onto
 * MainCore.UserInfo, and raises RefreshUserInfo. After init, the getters build display nodes for a
 * reward panel: resources come from resource.last, items from bag item info, and heroes and pets
 * from SQLite rows. getResource shapes each display node, tagged with type "1", "3", "4" or "5".
 * init must run first, because every getter relies on the fields it sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardData
 {
	private MainCore _root;
	
	private SimpleJSON.JSONArray herolist;
	
	private SimpleJSON.JSONArray itemlist;
	
	private SimpleJSON.JSONArray petList;
	
	private SimpleJSON.JSONNode resource;
	
	public RewardData()
	{
		
	}
	
	public void init(MainCore root,SimpleJSON.JSONNode rewards)
	{
		_root=root;
		// The as-cast gives null when a key is missing or is not an array, and the null checks
		// below and in the getters rely on that.
		herolist=rewards["herolist"] as SimpleJSON.JSONArray;
		itemlist=rewards["itemlist"] as SimpleJSON.JSONArray;
		petList=rewards["petlist"] as SimpleJSON.JSONArray;
		resource=rewards["resource"];
		
		if(herolist!=null){
			_root.heroService.refreshHeroList(herolist);
		}
		if(itemlist!=null){
			_root.BagDataInc.analyseArrayDatas(itemlist,false);
		}
		setUserinfo();
	}
	
	/// <summary>
	/// Returns true whenever any hero, item or pet list exists. With none, it returns true only
	/// when resource.increment has both endurance and physical at 0. For example, a resource-only
	/// reward with physical increment 10 returns false.
	/// </summary>
	public bool showPanel()
	{
		if(herolist==null&&itemlist==null&&petList==null){
			if(null!=resource&&resource!=string.Empty){
				SimpleJSON.JSONNode rss=resource["increment"];
				int endurance=rss["endurance"].AsInt;
				int physical=rss["physical"].AsInt;
				if(endurance==0&&physical==0){
					return true;
				}
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Copies only the keys present in resource.final, so absent keys keep their old UserInfo
	/// values. It then stores the node back and sends the event asynchronously.
	/// </summary>
	private void setUserinfo()
	{
		if(resource!=null){
			SimpleJSON.JSONNode final_Info=resource["final"];
			SimpleJSON.JSONNode userInfo=_root.UserInfo;
			if(final_Info["copper"]!=null){
				userInfo["copper"] = final_Info["copper"];
			}
			if(final_Info["gold"]!=null){
				userInfo["gold"] = final_Info["gold"];
			}
			if(final_Info["exp"]!=null){
				userInfo["exp"] = final_Info["exp"];
			}
			if(final_Info["herosoul"]!=null){
				userInfo["herosoul"] = final_Info["herosoul"];
			}
			if(final_Info["jadesoul"]!=null){
				userInfo["jadesoul"] = final_Info["jadesoul"];
			}
			if(final_Info["endurance"]!=null){
				userInfo["endurance"] = final_Info["endurance"];
			}
			if(final_Info["physical"]!=null){
				userInfo["physical"] = final_Info["physical"];
			}
			if(final_Info["vip"]!=null){
				userInfo["vip"] = final_Info["vip"];
			}
			_root.UserInfo = userInfo;
			EventCenter.instance().asyn_send(this, "RefreshUserInfo", userInfo);
		}
	}
	
	/// <summary>
	/// Starts from an empty JSONClass, so with no resource the caller still gets a node rather than
	/// null.
	/// </summary>
	public SimpleJSON.JSONNode getRewardResourceInfo()
	{
		SimpleJSON.JSONNode rss = new SimpleJSON.JSONClass();
		if (resource != null) 
		{
			rss = resource["increment"];
		}
		return rss;
	}
	
	private SimpleJSON.JSONNode getResource(string type,string icon,string iconbg,int stars,string name,string count)
	{
		return getResource(type,icon,iconbg,stars,name,count,null);
	}
	
	/// <summary>
	/// Builds the single node shape used by every reward entry. stars is set through AsInt, and
	/// info stays null for plain currency entries.
	/// </summary>
	private SimpleJSON.JSONNode getResource(string type,string icon,string iconbg,int stars,string name,string count,SimpleJSON.JSONNode mInfo)
	{
		SimpleJSON.JSONNode rss = new SimpleJSON.JSONClass();
		rss["type"] = type;
		rss["icon"] = icon;
		rss["iconbg"] = iconbg;
		rss["stars"].AsInt = stars;
		rss["name"] = name;
		rss["count"] = count;
		rss["info"] = mInfo;
		return rss;
	}
	
	/// <summary>
	/// Adds one entry per currency whose amount in resource.last is positive, in the order copper,
	/// gold, herosoul, jadesoul, prestige. Each entry uses 5 stars and the resource background. For
	/// example, copper 500 and gold 0 give one entry with count "500".
	/// </summary>
	public List<SimpleJSON.JSONNode> getRewardResource()
	{
		List<SimpleJSON.JSONNode> result = new List<SimpleJSON.JSONNode>();
		if(resource!=null){
			SimpleJSON.JSONNode final_Info=resource["last"];
			if(final_Info["copper"]!=null&&final_Info["copper"].AsInt>0){
				result.Add(getResource("1","yinbi_xiao",ColorBgUtil.BgColorPic_Resource,5,_root.getLanguageByCode(10014),final_Info["copper"]));
			}
			if(final_Info["gold"]!=null&&final_Info["gold"].AsInt>0){
				result.Add(getResource("1","jinbi_xiao",ColorBgUtil.BgColorPic_Resource,5,_root.getLanguageByCode(10015),final_Info["gold"]));
			}
			if(final_Info["herosoul"]!=null&&final_Info["herosoul"].AsInt>0){
				result.Add(getResource("1","jianghun",ColorBgUtil.BgColorPic_Resource,5,_root.getLanguageByCode(10017),final_Info["herosoul"]));
			}
			if(final_Info["jadesoul"]!=null&&final_Info["jadesoul"].AsInt>0){
				result.Add(getResource("1","soul_jade",ColorBgUtil.BgColorPic_Resource,5,_root.getLanguageByCode(10018),final_Info["jadesoul"]));
			}
			if(final_Info["prestige"]!=null&&final_Info["prestige"].AsInt>0){
				result.Add(getResource("1","shengwang",ColorBgUtil.BgColorPic_Resource,5,_root.getLanguageByCode(10041),final_Info["prestige"]));
			}
		}
		return result;
	}
	
	/// <summary>
	/// Handles physical only. It pairs the final and last values under type "1", and only when the
	/// last amount is positive.
	/// </summary>
	public List<SimpleJSON.JSONNode> getSpecialRewardResource()
	{
		List<SimpleJSON.JSONNode> result = new List<SimpleJSON.JSONNode>();
		if(resource!=null){
			SimpleJSON.JSONNode resource_last=resource["last"];
			if(resource_last["physical"]!=null&&resource_last["physical"].AsInt>0){
				SimpleJSON.JSONNode rss = new SimpleJSON.JSONClass();
				rss["type"] = "1";
				rss["final"] = resource["final"]["physical"];
				rss["last"] = resource_last["physical"];
				result.Add(rss);
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Looks up each item's template by item_id and skips items not found. The background comes
	/// from the color field and the count from quantity.
	/// </summary>
	public List<SimpleJSON.JSONNode> getRewardItems()
	{
		List<SimpleJSON.JSONNode> result = new List<SimpleJSON.JSONNode>();
		if(itemlist!=null){
			int itemCount=itemlist.Count;
			for(int i=0;i<itemCount;i++){
				SimpleJSON.JSONNode item= _root.BagDataInc.getItemInfoById(itemlist[i]["item_id"].Value);
				if(item!=null){
					int starcount=item["stars"].AsInt;
					int quality=item["color"].AsInt;
					string bg=ColorBgUtil.getBgColor1ByIndex(quality);
					result.Add(getResource("3",item["icon1"],bg,starcount,item["name"],itemlist[i]["quantity"],item));
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Runs one query per hero, and a missing row skips that hero. Release runs on every iteration,
	/// whether or not a row was found.
	/// </summary>
	public List<SimpleJSON.JSONNode> getRewardHeros(){
		List<SimpleJSON.JSONNode> result = new List<SimpleJSON.JSONNode>();
		if(herolist!=null){
			string sql;
			SQLiteQuery query=null;
			
			int herolistCount=herolist.Count;
			for(int i=0;i<herolistCount;i++){
				sql="SELECT * FROM sg_hero WHERE id = "+herolist[i]["hero_id"].AsInt;
				query=new SQLiteQuery(_root.ConnDBInc.DB,sql);
				if(query.Step()){
					SimpleJSON.JSONNode tagh = query.GetOneData();
					
					int starcount = tagh["stars"].AsInt;
					int quality = tagh["color"].AsInt;
					string bg=ColorBgUtil.getBgColor1ByIndex(quality);
					result.Add(getResource("4",tagh["headpic"],bg,starcount,tagh["name"],herolist[i]["quantity"],tagh));
				}
				query.Release();
			}
		}
		return result;
	}
	
	/// <summary>
	/// Pets use the icon2 image and a fixed count of "1"; a missing row skips the pet.
	/// </summary>
	public List<SimpleJSON.JSONNode> getRewardPets()
	{
		List<SimpleJSON.JSONNode> result = new List<SimpleJSON.JSONNode>();
		if(petList!=null){
			string sql;
			SQLiteQuery query=null;
			
			int herolistCount=petList.Count;
			for(int i=0;i<herolistCount;i++){
				sql="SELECT * FROM sg_pet WHERE id = "+petList[i]["pet_id"].AsInt;
				query=new SQLiteQuery(_root.ConnDBInc.DB,sql);
				if(query.Step()){
					SimpleJSON.JSONNode tagh = query.GetOneData();
					
					int starcount = tagh["stars"].AsInt;
					int quality = tagh["color"].AsInt;
					string bg=ColorBgUtil.getBgColor1ByIndex(quality);
					result.Add(getResource("5",tagh["icon2"],bg,starcount,tagh["name"],"1",tagh));
				}
				query.Release();
			}
		}
		return result;
	}
}
