/*
 * Keeps the player's bag as an in-memory list of Goods built from server JSON records, and looks
 * up item templates in the SQLite game tables, falling back to a JSON item list when the table has
 * no row. init builds the list from scratch, and analyseArrayDatas then applies insert, update and
 * delete records, raising red-dot flags on the root for new items outside of init. The remaining
 * methods filter the list by type, category, hero binding and stars for bag tabs, selling and
 * treasure strengthening. _root must be assigned and setItemInfoList called before lookups, and
 * init must run before any list query.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class BagData
{
	/// <summary>
	/// Supplies the database connection, user info, hero service, language strings and red-dot
	/// flags.
	/// </summary>
	public MainCore _root;
	/// <summary>
	/// Stays null until init runs, and every query method reads it.
	/// </summary>
	private List<Goods> goodsList;
	/// <summary>
	/// Fallback source for template lookups that miss the database.
	/// </summary>
	private JSONArray itemInfoList;
	public static BagData ins;

	public BagData(){}
	/// <summary>
	/// Creates the shared instance on the first call and returns that same object afterwards.
	/// </summary>
	public static BagData instance(){
		if(ins==null){
			ins=new BagData();
		}
		return ins;
	}
	//初始化物品信息
	public void setItemInfoList(JSONArray _iteminfos){
		// A null argument becomes an empty array, so fallback searches simply find nothing.
		if(_iteminfos!=null){
			itemInfoList=_iteminfos;
		}else{
			itemInfoList=new JSONArray();
		}
	}
	//获取某个物品信息
	public JSONNode getItemInfoById(string _id){
		JSONNode node=null;
		long idValue;
		// Only ids that parse as long reach the table; for example "abc" skips the query and is
		// searched only in the JSON list.
		if(long.TryParse(_id,out idValue)){
			string sql = "SELECT * FROM sg_item WHERE id = "+idValue;
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			
			if(query.Step())
			{
				node=query.GetOneData();
			}
			// The query is released whether or not a row was found.
			query.Release();
			query = null;
		}
		if(node==null){
			//遍历所有模块
			for(int i=0,len=itemInfoList.Count;i<len;i++){
				// Exact string comparison, so "007" would not match an entry whose id is "7".
				if(itemInfoList[i]["id"].Value==_id){
					node=itemInfoList[i];
					break;
				}
			}
		}
		return node;
	}
	public JSONNode getFashionInfoById(string _id){
		JSONNode node=null;
		long idValue;
		if(long.TryParse(_id,out idValue)){
			// Same two-step lookup, but only rows with show = '1' count; the fallback still
			// searches the item list, not a dress list.
			string sql = "SELECT * FROM sg_dress WHERE show = '1' AND id = "+idValue;
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			
			if(query.Step())
			{
				node=query.GetOneData();
			}
			query.Release();
			query = null;
		}
		if(node==null){
			//遍历所有模块
			for(int i=0,len=itemInfoList.Count;i<len;i++){
				if(itemInfoList[i]["id"].Value==_id){
					node=itemInfoList[i];
					break;
				}
			}
		}
		
		return node;
	}
	public JSONNode getAllFashionJson(){
		JSONNode node=null;
		string sql = "SELECT * FROM sg_dress WHERE show = '1'";
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		
		// Reads every visible dress row at once without stepping.
		node=query.GetAllData();

		query.Release();
		query = null;
		return node;
	}
	public List<FashionData> getAllFashionData(){
		JSONNode _node=getAllFashionJson();
		List<FashionData> ary=new List<FashionData>();
		// One FashionData per row, in query order.
		for(int i=0;i<_node.Count;i++){
			ary.Add(FashionDao.getFashionByJSON(_node[i]));
		}
		return ary;
	}
	public void init(JSONArray items){
		// Replaces any earlier list, and isInit true keeps the red-dot flags untouched.
		goodsList=new List<Goods>();
		analyseArrayDatas(items,true);
	}
	public Goods LoadSampleById(string _id){
		Goods sample=null;
		JSONNode node=getItemInfoById(_id);
		// Null is returned when no template is found, and the insert branch then drops the record.
		if(node!=null){
			sample=new Goods();
			sample.setData(node);
		}
		return sample;
	}
	public void analyseArrayDatas(JSONArray items,bool isInit=false){
		int len=items.Count;
		for(int i=0;i<len;i++){			
			// Records whose action is anything other than these three are ignored.
			string action=items[i]["action"];
			if(action=="update"){
				updateGoods(items[i]);
			}else if(action=="delete"){
				deleteGoods(items[i]);
			}else if(action=="insert"){
				Goods good;
				// If item_id's ToString() is empty, the template is looked up by pet_id instead.
				if(items[i]["item_id"].ToString()==string.Empty){
					good=LoadSampleById((string)items[i]["pet_id"]);
				}else{
					good=LoadSampleById((string)items[i]["item_id"]);
				}
				
				if(good!=null){
					addGoods(good,items[i]);
					if(!isInit){
						// Type 1 or 14 flags equip; type 5 flags only once count reaches combine
						// needs, going to equip for category 0 and to pet otherwise. For example,
						// count 10, needs 10, category 2 sets the pet flag.
						int _type=items[i]["type"].AsInt;
						if(_type==1||_type==14){
							_root.RedModeulesInfo["equip"].AsInt=1;
						}else if(_type==5){
							if(good.getCount()>=good.getCombineneeds()){
								if(0==good.getCategory()){
									_root.RedModeulesInfo["equip"].AsInt=1;
								}else{
									_root.RedModeulesInfo["pet"].AsInt=1;
								}
							}
						}else if(_type==3||_type==4||_type==8||_type==9||_type==10||_type==11
						         ||_type==15){
							_root.RedModeulesInfo["props"].AsInt=1;
						}

					}

				}
			}
		}
	}
	public int checkBagFull(){
		return checkBagFull(false);
	}
	//return 0 正常  1装备背包满 2道具背包满 3宝物背包满 4英雄背包满
	public int checkBagFull(bool _bool){
		int returnCode = 0;
		JSONNode bagSize=_root.UserInfo["bagsize"];
		int equipSize=bagSize["equips"].AsInt;
		int prropSize=bagSize["props"].AsInt;
		int treasureSize=bagSize["treasures"].AsInt;
		int heroSize=bagSize["heroes"].AsInt;
		int fashionSize=bagSize["fashions"].AsInt;
		// Props are counted whether bound to a hero or not, while the equip and treasure checks
		// count only goods with hero id 0.
		if(getProp().Count>prropSize){
			if(_bool){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10020));
			}
			return 2;
		}
		if(_root.heroService.getAllUnlockedHeros().Count>heroSize){
			if(_bool){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10022));
			}
			return 4;
		}
		if(getUnusedGoodsByType(1).Count>equipSize){
			if(_bool){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10019));
			}
			return 1;
		}
		if(getUnusedGoodsByType(11).Count>treasureSize){
			if(_bool){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10021));
			}
			return 3;
		}

		return returnCode;
	}

	private void updateGoods(JSONNode item){
		// An id not in the bag is ignored.
		Goods good=getGoodsById(item["id"].AsInt);
		if(good!=null){
			good.setBackData(item);
			HeroUtil.calculate_equip_bouns(good);
			int _heroid=item["hero_id"].AsInt;
			// The description gets the label plus the hero's name only if that hero is in the
			// lineup; with hero_id 0 it is reset to NoneStr.
			if(_heroid>0){
				List<Hero> allheros=_root.heroService.getAllLineUpHeros();
				for(int i=0;i<allheros.Count;i++){
					Hero obj=allheros[i];
					if(obj.getId()==_heroid.ToString()){
						good.setDes(_root.getLanguageByCode(10034)+obj.getName());
					}
				}
			}else{
				good.setDes(Goods.NoneStr);
			}
		}
	}

	private void deleteGoods(JSONNode item){
		Goods good=getGoodsById(item["id"].AsInt);
		if(good!=null){
			// Missing ids are ignored.
			goodsList.Remove(good);
		}
	}

	private void addGoods(Goods good, JSONNode item){
		good.setBackData(item);
		HeroUtil.calculate_equip_bouns(good);
		// Unlike updateGoods, hero_id 0 leaves the description as set by the template.
		int _heroid=item["hero_id"].AsInt;
		if(_heroid>0){
			List<Hero> allheros=_root.heroService.getAllLineUpHeros();
			for(int i=0;i<allheros.Count;i++){
				Hero obj=allheros[i];
				if(obj.getId()==_heroid.ToString()){
					good.setDes(_root.getLanguageByCode(10034)+obj.getName());
				}
			}
		}
		goodsList.Add(good);
	}
	public Goods getGoodsById(int id){
		int _len=goodsList.Count;
		Goods good=null;
		for(int i=0;i<_len;i++){
			// The loop never breaks, so if ids repeat, the last match is returned.
			if(id==goodsList[i].getId()){
				good=goodsList[i];
			}
		}
		return good; 
	}
	public List<Goods> getGoodsByItemId(int item_id){
		return getGoodsByItemId(item_id,false);
	}
	public List<Goods> getGoodsByItemId(int item_id,bool _euqiped){
		int _len=goodsList.Count;
		List<Goods>goodArray=new List<Goods>();
		for(int i=0;i<_len;i++){
			if(item_id==goodsList[i].getItemId()){
				// With the flag set, only unbound goods whose strength and forward levels are both
				// 0 are kept.
				if(_euqiped){
					if(goodsList[i].getHeroId()== 0
					   &&goodsList[i].getStrengthlevel()==0
					   &&goodsList[i].getForwardlevel()==0){
						goodArray.Add(goodsList[i]);
					}
				}else{
					goodArray.Add(goodsList[i]);
				}
			}
		}
		return goodArray;
	}
	public List<Goods> getEquipsByCategory(int category){
		List<Goods> _equips=new List<Goods>();
		int _len=goodsList.Count;
		Goods _equip;
		for(int i=0;i<_len;i++){
			_equip=goodsList[i];
			if(_equip.getType()==1 && category==_equip.getCategory()){
				_equips.Add(_equip);
			}
		}
		return _equips;
	}
	public JSONNode getEquipInfo(Goods good){
		JSONNode _data=null;
		if(good!=null){
			// Numeric fields are converted to strings; a null good yields null.
			JSONClass _temp =new JSONClass();
			_temp["id"]=good.getBackId();
			_temp["quality"]=good.getQuality()+string.Empty;
			_temp["equipname"]=good.getName();
			_temp["intro"]=good.getIntro();
			_temp["stars"]=good.getStars()+string.Empty;
			_temp["currentProperty"]=good.getBouns();
			_temp["category"]=good.getCategory().ToString();
			_temp["type"]=good.getType().ToString();
			_data=_temp;
		}
		return _data;
	}
	public List<Goods> getGoodsByType(int _type){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			if(_type==good.getType()){
				_eGoods.Add(good);
			}
		}
		return _eGoods;
	}
	public List<Goods> getUnusedGoodsByType(int _type){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			// Unused means not bound to any hero (hero id 0).
			if(_type==good.getType() && good.getHeroId()==0){
				_eGoods.Add(good);
			}
		}
		return _eGoods;
	}
	public List<Goods> getTreasure(int category){
		// A category of 0 or below returns every type 11 good.
		if(0<category){
			List<Goods> _eGoods=new List<Goods>();
			int _len=goodsList.Count;
			Goods good;
			for(int i=0;i<_len;i++){
				good=goodsList[i];
				if(good.getType()==11 && category==good.getCategory() ){
					_eGoods.Add(good);
				}
			}
			return _eGoods;
		}

		return getGoodsByType(11);

	}
	public List<Goods> getTreasurePiece(){
		
		return getGoodsByType(12);
	}
	public List<Goods> getEquip(){
		
		return getGoodsByType(1);
	}
	public List<Goods> getEquipPiece(){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			// Pieces of category 0 count as equip pieces; getPetPiece takes the other categories.
			if(5==good.getType() && good.getCategory()==0){
				_eGoods.Add(good);
			}
		}
		return _eGoods;
	}
	public List<Goods> getSellGoods(int _type){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			if(_type==good.getType()){
				// Type 1 goods are sellable only at 3 stars or fewer and unbound; every other type
				// is returned in full.
				if(1==_type){
					if(good.getStars()<=3 && good.getHeroId()==0){
						_eGoods.Add(good);
					}
				}else{
					_eGoods.Add(good);
				}

			}
		}
		return _eGoods;
	}
	public List<Goods> getSellProps(){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			if(3==good.getType() || 4==good.getType() ||8==good.getType()
			   ||9==good.getType() || 10==good.getType()  ){
				// Goods with a sell price of 0 are left out; types 0 and 15 from getProp are not
				// included here.
				if(good.getSellcoppper()!=0){
					_eGoods.Add(good);	
				}
			}
		}
		return _eGoods;
	}
	public List<Goods> getSellTreasures(){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			if(good.getHeroId()==0 && 11==good.getType() ){
				// These item ids are sellable at any star count; other unbound type 11 goods need
				// fewer than 4 stars.
				if(good.getItemId()==501001||good.getItemId()==502001
				   ||good.getItemId()==501002||good.getItemId()==502002){
					_eGoods.Add(good);
				}else{
					if(good.getStars()<4){
						_eGoods.Add(good);
					}
				}
			}
		}
		return _eGoods;
	}
	public JSONNode HasRefine(Goods  good){
		JSONNode info = null;
		
		string sql="SELECT * FROM sg_treasure WHERE id = "+good.getItemId();
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		// The row is returned only when its refine column equals 1; otherwise the result is null.
		if(query.Step())
		{
			int refine=query.GetInteger("refine");
			if(refine==1){
				info=query.GetOneData();
			}	
		}
		query.Release();
		query = null;
		return info;
	}
	public List<Goods> getStrengthAddedTreasure(string strengthid,bool auto){
		List<Goods> _eGoods=new List<Goods>();
		// Candidates share the target's category, are type 11, unbound and not the target itself.
		Goods _good=getGoodsById(int.Parse(strengthid));
		int cate=_good.getCategory();
		foreach(Goods good in goodsList){
			if(cate==good.getCategory() && 11==good.getType() && good.getBackId()!=strengthid && good.getHeroId()==0){
				// Auto mode takes the listed ids at any star count, plus other goods under 4 stars
				// except 501301 and 501302. Manual mode takes anything under 5 stars, or item
				// 501002.
				if(auto){//自动添加
					if(good.getItemId()==501001||good.getItemId()==502001
					   ||good.getItemId()==501002||good.getItemId()==502002){
						_eGoods.Add(good);
					}else{
						if(good.getStars()< 4 && good.getItemId()!=501301
						   && good.getItemId()!=501302){
							_eGoods.Add(good);
						}
					}
				}else if(good.getStars()< 5 || 501002==good.getItemId()){
					_eGoods.Add(good);
				}
				
			}
		}
		// An empty result comes back as null, not as an empty list.
		if(_eGoods.Count==0){
			return null;
		}
		return _eGoods;
	}
	public List<Goods> getPet(){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			// Pets are type 3 goods of category 1.
			if(3==good.getType() && good.getCategory()==1 ){
				_eGoods.Add(good);
			}
		}
		return _eGoods;
	}
	
	public List<Goods> getPetPiece(){
		List<Goods> _eGoods=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			if(5==good.getType() && good.getCategory()!=0){
				_eGoods.Add(good);
			}
		}
		return _eGoods;
	}
	public List<Goods> getFashion(){
		return getGoodsByType(14);
	}
	public List<Goods> getMuhon(){
		return getGoodsByType(7);
	}
	public List<Goods> getWarSoul(){//战魂
		return getGoodsByType(13);
	}
	public List<Goods> getProp(){
		List<Goods> _props=new List<Goods>();
		int _len=goodsList.Count;
		Goods good;
		for(int i=0;i<_len;i++){
			good=goodsList[i];
			// Prop types 0, 3, 4, 8, 9, 10 and 15 are collected regardless of hero binding.
			if(3==good.getType()  || 0==good.getType()  || 4==good.getType() 
			   || 8==good.getType()  || 9==good.getType() 
			   || 10==good.getType() || 15==good.getType()){
				_props.Add(good);
			}
		}
		return _props;
	}
}
