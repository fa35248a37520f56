/*
 * Drives one pet row that is filled in one of three ways: as a selectable pet (setInfo), as a pet
 * held in the bag with feed and learn-skill buttons (setBagPetItem), or as a fragment stack that
 * can be combined into a pet (setPatchPetItem). Each way reads the pet's static data from the
 * sg_pet table by its table id and fills the shared viewer fields. Button handlers either send a
 * server request (26-2, 26-8) or call into the PetMain, PetList or PetBag objects found by name.
 * init wires the buttons and the combine response, and Destroy removes those subscriptions.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 精灵items
/// </summary>
public class M_PetItem : ModelBase
{
	public V_PetItem Viewer;
	public C_PetItem Controler; 
	
	/// <summary>
	/// position and oldPetId are only carried from setInfo into the 26-2 request; newPetId is the
	/// user's own pet record id, while petId is the sg_pet table id.
	/// </summary>
	private int position;
	private int oldPetId;
	private int newPetId;
	private int petColor;
	private bool chooseState;
	private string petIcon;
	private int petId;
	/// <summary>
	/// Fragment stack id parsed from the goods back id and sent as user_item_id when combining.
	/// </summary>
	private int combinePetId;
	private int petStar;
	
	/// <summary>
	/// patchId finds the fragment goods again after combining; patchDbId matches the combine
	/// response to this row.
	/// </summary>
	private int patchId;
	private int patchDbId;
	
	/// <summary>
	/// A value of 1 blocks selecting this pet in on_SelectBtn_click.
	/// </summary>
	private int battleOrNot;
	
	public void init(){
		Viewer.SelectBtn.onClick.Add(new EventDelegate(this,"on_SelectBtn_click",new EventData(this,null)));
		Viewer.ChooseBtn.onClick.Add(new EventDelegate(this,"on_ChooseBtn_click",new EventData(this,null)));
		Viewer.FeedBtn.onClick.Add(new EventDelegate(this,"on_FeedBtn_click",new EventData(this,null)));
		Viewer.LearnSkillBtn.onClick.Add(new EventDelegate(this,"on_LearnSkillBtn_click",new EventData(this,null)));
		Viewer.CombineBtn.onClick.Add(new EventDelegate(this,"on_CombineBtn_click",new EventData(this,null)));
		
		// Every row subscribes to the same combine response, so Php_26_8 has to filter by item id.
		EventCenter.instance().asyn_add(this,"Php_26_8");
		EventCenter.instance().asyn_add(this,"Php_26_8_error");
	}
	
	public void Destroy(){
		EventCenter.instance().remove (this, "Php_26_8");
		EventCenter.instance().remove(this,"Php_26_8_error");
	}
	
	public void PetSelectRequest(){
		JSONNode js = new JSONClass();
		js["code"] = "26-2";
		js["data"] = new JSONClass();
		js["data"]["new_user_pet_id"].AsInt = newPetId;
		js["data"]["old_user_pet_id"].AsInt = oldPetId;
		js["data"]["position"].AsInt = position;
		_root.NetProxyInc.send_to_socket_php(js,true);
	}
	
	public void setInfo(JSONNode petInfo, int _position, int _oldPetId, int _battleOrNot){
		
		battleOrNot = _battleOrNot;
		position  = _position;
		oldPetId = _oldPetId;
		// petId keys the sg_pet lookup below; newPetId is the record's own id, later sent as
		// new_user_pet_id.
		petId = petInfo["pet_id"].AsInt;
		newPetId = petInfo["id"].AsInt;
		
		JSONNode js;
		string sql = "SELECT * FROM sg_pet WHERE id="+petId;
		SQLiteQuery sq = new SQLiteQuery(_root.ConnDBInc.DB , sql);
		// If no sg_pet row matches, nothing in the viewer changes, including the level, skill
		// point and strength labels set inside the loop.
		while(sq.Step())
		{
			js = sq.GetOneData();
			Viewer.PetName.text = js["name"];
			Viewer.Quality.text = js["quality"];
			petIcon = js["icon2"];
			(Viewer.IconBtn.transform.GetComponent("UISprite") as UISprite).spriteName = petIcon;
			int _petStar = js["stars"].AsInt;
			petStar = _petStar;
			petColor = js["color"].AsInt;
			// Only the first stars entries are switched on, e.g. stars = 3 turns on Stars[0],
			// Stars[1] and Stars[2].
			for (int i=0; i<_petStar; i++) {
				Viewer.Stars[i].active = true;
			}
			setColor(petColor);
			Viewer.PetLevel.text = petInfo["forwardlevel"];
			Viewer.SkillPoint.text = petInfo["skillpoints"];
			Viewer.BattlePoint.text = petInfo["strength"];
		}
		sq.Release();
	}
	
	public void on_SelectBtn_click(EventData e){
		// PetMain decides whether this pet may be placed; if it may not, tip 10362 is shown and no
		// request is sent.
		if (GameObject.Find("PetMain").GetComponent<M_PetMain>().whetherCanUpline(petId)) {
			if (battleOrNot == 1) {//上阵的精灵不可以喂
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10361));
				return;
			}
			PetSelectRequest();
			// The list is closed and PetMain refetches all pets so it redraws with the new
			// placement.
			_root.MVCManagerInc.del_control("C_PetList");
			GameObject.Find("PetMain").GetComponent<M_PetMain>().petInfoRequest();			
		}else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10362));
		}
		
	}
	
	/// <summary>
	/// Feed and learn-skill both close the bag and return to PetMain, differing only in the mode
	/// value 1 or 2 passed with petId.
	/// </summary>
	public void on_FeedBtn_click(EventData e){
		_root.MVCManagerInc.del_control("C_PetBag");
		GameObject.Find("PetMain").GetComponent<M_PetMain>().BagToMain(petId,1);
	}
	
	public void on_LearnSkillBtn_click(EventData e){
		_root.MVCManagerInc.del_control("C_PetBag");
		GameObject.Find("PetMain").GetComponent<M_PetMain>().BagToMain(petId,2);
	}
	
	public void on_CombineBtn_click(EventData e){
		// While PetBag reports its content overflowing, combining is refused with a tip and no
		// 26-8 request goes out.
		if (GameObject.Find("PetBag").GetComponent<M_PetBag>().petBagContentOverflow()) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10363));
			return;
		}
		JSONNode js = new JSONClass();
		js["code"] = "26-8";
		js["data"] = new JSONClass();
		js["data"]["user_item_id"].AsInt = combinePetId;
		_root.NetProxyInc.send_to_socket_php(js,true);
	}
	
	public void on_ChooseBtn_click(EventData e){
		// The list clears every row's marker and stores this pet as its pending choice, with
		// newPetId as its pet id and petId as its table id.
		GameObject.Find("PetList").GetComponent<M_PetList>().setAllPetUnselected(newPetId,petIcon,petStar,petColor,Viewer.SkillPoint.text,petId);
		if (!chooseState) {
			Viewer.SelectStateT.active = true;
			chooseState = true;
		}
	}
	
	public void setShow(){
		Viewer.SelectT.active = false;
		Viewer.GouT.active = true;
	}
		
	public void setUnselected(){
		Viewer.SelectStateT.active = false;
		chooseState = false;
	}
	
	public void setBagPetItem(JSONNode _petInfo){
		Viewer.SelectT.active = false;
		int position  = _petInfo["position"].AsInt;
		// A position other than -1 means the pet occupies a slot, which shows the feed-state
		// marker; the local position hides the field and leaves it unchanged.
		if (position != -1) {
			Viewer.FeedStateT.active = true;
		}
		petId = _petInfo["pet_id"].AsInt;
		JSONNode js;
		string sql = "SELECT * FROM sg_pet WHERE id="+petId;
		SQLiteQuery sq = new SQLiteQuery(_root.ConnDBInc.DB , sql);
		while(sq.Step())
		{
			js = sq.GetOneData();
			petIcon = js["icon2"];
			(Viewer.IconBtn.transform.GetComponent("UISprite") as UISprite).spriteName = petIcon;
			Viewer.PetName.text = js["name"];
			Viewer.Quality.text = js["quality"];
			int _petStar = js["stars"].AsInt;
			int _petColor = js["color"].AsInt;
			for (int i=0; i<_petStar; i++) {
				Viewer.Stars[i].active = true;
			}
			setColor(_petColor);
			Viewer.PetLevel.text = _petInfo["forwardlevel"];
			Viewer.SkillPoint.text = _petInfo["skillpoints"];
			Viewer.BattlePoint.text = _petInfo["strength"];
		}
		sq.Release();
	}
	
	public void setPatchPetItem(Goods _goods){
		Viewer.SelectT.active = false;
		Viewer.PetInfoT.active = false;
		Viewer.PatchT.active = true;
		patchId = _goods.getId();
		patchDbId = _goods.getItemId();
		string petDbId = _goods.getCombineId();
		// int.Parse throws if the back id isn't numeric, while the combine id below falls back to
		// 0 through TryParse.
		combinePetId = int.Parse(_goods.getBackId());
		
		JSONNode js;
		int petDbNum;
		int.TryParse(petDbId, out petDbNum);
		string sql = "SELECT * FROM sg_pet WHERE id="+petDbNum;

		SQLiteQuery sq = new SQLiteQuery(_root.ConnDBInc.DB , sql);
		while(sq.Step())
		{
			js = sq.GetOneData();
			petIcon = js["icon2"];
			(Viewer.IconBtn.transform.GetComponent("UISprite") as UISprite).spriteName = petIcon;
			int _petStar = js["stars"].AsInt;
			int _petColor = js["color"].AsInt;
			for (int i=0; i<_petStar; i++) {
				Viewer.Stars[i].active = true;
			}
			setColor(_petColor);
		}
		
		sq.Release();
		// Fragments carry no level, so the label is fixed to 1 and the name comes from the goods.
		Viewer.PetLevel.text = "1";
		Viewer.PetName.text = _goods.getName();
		
		string _patchNum = _goods.getCount().ToString();
		string _patchNeeds = _goods.getCombineneeds().ToString();
		
		// NGUI color tags show the owned and needed counts in different colors, e.g. 3 owned of 10
		// needed reads 3/10.
		Viewer.PatchNum.text = "[008000]"+_patchNum+"[ff0000]/"+_patchNeeds;
		
		// Owned 10 of 10 needed shows the complete marker; owned 3 of 10 shows the incomplete one.
		if (int.Parse(_patchNum) >= int.Parse(_patchNeeds)) {
			Viewer.UncompleteT.active = false;
			Viewer.CompleteT.active = true;
		}else {
			Viewer.CompleteT.active = false;
			Viewer.UncompleteT.active = true;
		}
		
	}
	
	public void setColor(int _color){
		Viewer.PetBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
		Viewer.PetName.color = ColorBgUtil.getColorBgIndex(_color);
	}
	
	public void Php_26_8(EventData e){
		JSONNode js = e.Data as JSONNode;
		JSONNode content = js["content"];
		// The first itemlist entry tells which fragment was combined; rows for other fragments
		// ignore the response.
		int _patchDbId = content["itemlist"][0]["item_id"].AsInt;
		if (patchDbId == _patchDbId) {
			JSONArray itemArr = content["itemlist"] as JSONArray;
			JSONArray petArr = content["rewards"]["petlist"] as JSONArray;
			// Bag data is updated from both the consumed items and the rewarded pets before the
			// pet list is refetched.
			_root.BagDataInc.analyseArrayDatas(itemArr,false);
			_root.BagDataInc.analyseArrayDatas(petArr,false);
			petInfoRequest();
			JSONNode petW;
			// The tip names the first rewarded pet, looked up in sg_pet by its pet_id.
			string sql = "SELECT * FROM sg_pet WHERE id="+petArr[0]["pet_id"].AsInt;
			
			SQLiteQuery sq = new SQLiteQuery(_root.ConnDBInc.DB , sql);
			while(sq.Step())
			{
				petW = sq.GetOneData();
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10364)+(string)petW["name"]+" !");
			}
			sq.Release();
			
			// If the fragment goods is gone after the update, this row is destroyed and the PetBag
			// scroll view and grid are laid out again; otherwise the row is redrawn with the
			// remaining count.
			Goods _goods = _root.BagDataInc.getGoodsById(patchId);
			if (_goods==null) {
				Controler.Destroy();
				GameObject.Find("PetBag").GetComponent<M_PetBag>().Viewer.PatchScrollView.ResetPosition();
				GameObject.Find("PetBag").GetComponent<M_PetBag>().Viewer.PatchListGrid.Reposition();
				GameObject.Find("PetBag").GetComponent<M_PetBag>().Viewer.PatchListGrid.repositionNow = true;
			}else {
				setPatchPetItem(_goods);
			}
		}else {
			return;
		}
	}
	
	public void Php_26_8_error(EventData e){
		
	}
	
	/// <summary>
	/// Requests the full pet list with code 26-1 and empty data, the same request M_PetList sends.
	/// </summary>
	public void petInfoRequest(){
		JSONNode js = new JSONClass();
		js["code"] = "26-1";
		js["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(js,true);
	}
}
