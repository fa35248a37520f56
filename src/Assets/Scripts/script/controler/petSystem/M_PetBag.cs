/*
 * Model for the pet bag screen: init binds the view buttons and four server events, builds the
 * fragment list from bag data, and then creates _itemList, which petListInit relies on. Each 26-1
 * response rebuilds the pet rows: it sorts them, puts deployed pets ahead of undeployed ones, and
 * instantiates one C_PetItem per pet. Capacity is derived from UserInfo bagbuy.pets and is
 * recalculated after a 13-2 expand response. Destroy unregisters the same four events and
 * registers a new C_PetMain control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M_PetBag : ModelBase {

	public V_PetBag Viewer;
	public C_PetBag Controler;
	
	private int petCount;
	private int bagContent;
	private List<C_PetItem> _itemList;

	public M_PetBag()
	{
	
	}

	public void init() 
	{
		// Handlers are bound by method-name strings, so each string must match a method here
		// exactly, including case (on_ExpandBtn_Click differs from the others).
		Viewer.ReturnBtn.onClick.Add(new EventDelegate( this,"on_ReturnBtn_click", new EventData(this, null)));
		Viewer.ExpandBag.onClick.Add(new EventDelegate( this,"on_ExpandBag_click", new EventData(this, null)));
		Viewer.BagBtn.onClick.Add(new EventDelegate( this,"on_BagBtn_click", new EventData(this, null)));
		Viewer.PatchBtn.onClick.Add(new EventDelegate( this,"on_PatchBtn_click", new EventData(this, null)));
		Viewer.ExpandBtn.onClick.Add(new EventDelegate( this,"on_ExpandBtn_Click", new EventData(this, null)));
		// Each registered name matches a Php_* method below, and Destroy removes all four.
		EventCenter.instance().asyn_add(this,"Php_13_2");
		EventCenter.instance().asyn_add(this, "Php_13_2_error");
		EventCenter.instance().asyn_add(this,"Php_26_1");
		EventCenter.instance().asyn_add(this,"Php_26_1_error");
		patchListInit();
		_itemList = new List<C_PetItem>();
	}
	
	public void Destroy() 
	{
		_root.MVCManagerInc.add_control("C_PetMain",new C_PetMain());
		EventCenter.instance().remove(this,"Php_13_2");
		EventCenter.instance().remove(this, "Php_13_2_error");
		EventCenter.instance().remove(this,"Php_26_1");
		EventCenter.instance().remove(this,"Php_26_1_error");
	}

	public void Php_26_1(EventData e)
	{
		// Expects a payload shaped as content.petlist, an array of pet nodes, and hands that array
		// to petListInit to rebuild every row.
		SimpleJSON.JSONNode content = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode mLogicInfo = content["content"];
		SimpleJSON.JSONArray _petList = mLogicInfo["petlist"] as SimpleJSON.JSONArray;
		petListInit(_petList);
	}
	
	public void Php_26_1_error(EventData e){
		//server error
	}

	public void on_ReturnBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_PetBag");
	}
	
	public void on_ExpandBag_click(EventData e)
	{
	
	}
	
	public void on_BagBtn_click(EventData e)
	{
		// The tabs switch by activating one root and deactivating the other, then resetting the
		// shown scroll view.
		Viewer.PatchT.active = false;
		Viewer.BagT.active = true;
		Viewer.PetScrollView.ResetPosition();
	}

	public void on_PatchBtn_click(EventData e)
	{
		Viewer.BagT.active = false;
		Viewer.PatchT.active = true;
		Viewer.PatchScrollView.ResetPosition();
	}

	public void petListInit(SimpleJSON.JSONArray _petList)
	{
		// The list is copied so it can be sorted with PetSort: ascending position, then descending
		// pet_id, then descending forwardlevel.
		List<SimpleJSON.JSONNode> _tempList = new List<SimpleJSON.JSONNode> ();

		for (int i = 0; i < _petList.Count; i++) {
			_tempList.Add(_petList[i]);
		}
		PetSort ps = new PetSort ();
		_tempList.Sort (ps);

		//把上阵petInfo 放到插表转前
		SimpleJSON.JSONArray _npetList = new SimpleJSON.JSONArray();
		// Two passes place pets with position >= 0 first and then those at -1, keeping the sorted
		// order within each group.
		for (int i = 0; i < _tempList.Count; i++) {
			if(_tempList[i]["position"].AsInt >= 0)
			{
				_npetList.Add(_tempList[i]);
			}
		}
		for (int i = 0; i < _tempList.Count; i++) {
			if(_tempList[i]["position"].AsInt == -1)
			{
				_npetList.Add(_tempList[i]);
			}
		}
		//destroy all petItem
		destroyItem ();
		//根据postion插表
		SimpleJSON.JSONNode tempInfo;
		SimpleJSON.JSONNode _tempInfo;
		int count = 0;
		for (int i = 0; i < _npetList.Count; i++) {
						tempInfo = _npetList [i];
						int tempPosition = tempInfo ["position"].AsInt;
						if (tempPosition != -1) {
								_tempInfo = _npetList [i];
								for (int j = i; j > count; j--) {
										_npetList [j] = _npetList [j - 1];
								}
								_npetList [count] = _tempInfo;
								count += 1;
						}
				}


		setTopInfo ();
		int _petCount = _npetList.Count;
		petCount = _petCount;
		// Capacity is 20 plus 5 per purchase; for example, bagbuy.pets = 3 gives 35, so 12 pets
		// display as "12/35".
		bagContent = _root.UserInfo["bagbuy"]["pets"].AsInt * 5 + 20;
		Viewer.BagContent.text = petCount.ToString () + "/" + bagContent.ToString ();
		Transform _targetGrid = Viewer.PetListGrid.transform;
		for(int i=0; i < _petCount; i++)
		{
			SimpleJSON.JSONNode info = _npetList[i];
			// Each row is a clone of the PetListItemT template, parented to the grid with zero
			// offset and unit scale; the grid lays the rows out later in resetScroll.
			Transform _tempPetItem = GameObject.Instantiate(Viewer.PetListItemT) as Transform;
			_tempPetItem.name = "item" + i;
			_tempPetItem.parent = _targetGrid;
			_tempPetItem.localPosition = Vector3.zero;
			_tempPetItem.localScale = Vector3.one;
			C_PetItem mPetItem =new C_PetItem();
			mPetItem.Build(_tempPetItem.gameObject, this.transform);
			mPetItem.Modeler.setBagPetItem(info);

			// Only rows stored here are destroyed by the next destroyItem call.
			_itemList.Add(mPetItem);
		}
	
		StartCoroutine(resetScroll());
	}

	private IEnumerator resetScroll()
	{
		// The grid reposition waits two end-of-frame yields after the rows are instantiated,
		// unlike patchListInit, which repositions immediately.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Viewer.PetListGrid.Reposition();
	}

	private void destroyItem()
	{
		for (int i = 0; i < _itemList.Count; i++) {
			C_PetItem itemTemp = _itemList[i];
			itemTemp.Destroy();
		}
	}

	public void patchListInit()
	{
		setTopInfo ();
		// Fragment rows are sorted with PetPatchSort and are not added to _itemList, so
		// destroyItem does not remove them.
		List<Goods> _patchList = _root.BagDataInc.getPetPiece ();
		PetPatchSort ppss = new PetPatchSort ();
		_patchList.Sort (ppss);
		int _petCount = _patchList.Count;
		Transform _targetGrid = Viewer.PatchListGrid.transform;
		for(int i=0; i < _petCount; i++)
		{
			Goods info = _patchList[i];
			Transform _tempPetItem = GameObject.Instantiate(Viewer.PatchListItemT) as Transform;
			_tempPetItem.name = "item" + i;
			_tempPetItem.parent = _targetGrid;
			_tempPetItem.localPosition = Vector3.zero;
			_tempPetItem.localScale = Vector3.one;
			C_PetItem mPetItem =new C_PetItem();
			mPetItem.Build(_tempPetItem.gameObject, transform);
			mPetItem.Modeler.setPatchPetItem(info);
		}
		
		Viewer.PatchListGrid.Reposition();
	}

	//扩展背包
	private void on_ExpandBtn_Click(EventData e)
	{
		Transform _tempTip = GameObject.Instantiate(Viewer.TipsPanelT) as Transform;
		_tempTip.parent = SceneConfig.instance().NGUIRoot;
		_tempTip.localScale = new Vector3(1,1,1);
		_tempTip.localPosition = new Vector3(0,0,0);
		TipPanel _panel = _tempTip.GetComponent<TipPanel> ();
		_panel.confirm = new TipPanel.ConfirmCallBack(on_Confirm_Click);
		// The price shown is (bagbuy.pets + 1) * 25, between language texts 10351 and 10015; for
		// example, 2 previous purchases gives 75.
		_panel.init(string.Empty, _root.getLanguageByCode(10351) + ((_root.UserInfo["bagbuy"]["pets"].AsInt + 1) * 25 )+ _root.getLanguageByCode(10015));
	}

	private void on_Confirm_Click()
	{
		// Sends request code 13-2 with index "7" as a string; the reply arrives through Php_13_2
		// or Php_13_2_error.
		SimpleJSON.JSONNode jAll = new SimpleJSON.JSONClass ();
		jAll ["code"] = "13-2";
		jAll ["data"] = new SimpleJSON.JSONClass ();
		jAll ["data"] ["index"] = 7.ToString();
		_root.NetProxyInc.send_to_socket_php (jAll, true);
	}

	public void Php_13_2(EventData e)
	{
		// Only code 0 copies purse, bagsize and bagbuy from the reply into UserInfo; the capacity
		// label is recomputed in every case using the current petCount.
		int code = (e.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if (code == 0) {
			SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
			_root.RefreshPurse(content["purse"]);
			_root.UserInfo["bagsize"] = content["userinfo"]["bagsize"];
			_root.UserInfo["bagbuy"] = content["userinfo"]["bagbuy"];
			setTopInfo();
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10061));
		}
		bagContent = _root.UserInfo["bagbuy"]["pets"].AsInt * 5 + 20;
		Viewer.BagContent.text = petCount.ToString () + "/" + bagContent.ToString ();
	}

	public void Php_13_2_error(EventData e){
		//server error
	}

	public void setTopInfo()
	{
		SimpleJSON.JSONNode userinfo = _root.UserInfo;
		// JSON nodes are cast to string for the labels.
		Viewer.UserFightPoint.text = (string)userinfo["strength"];
		Viewer.Copper.text = (string)userinfo["copper"];
		Viewer.Coin.text = (string)userinfo["gold"];
	}

	public bool petBagContentOverflow()
	{
		// True when pets meet or exceed capacity, for example 35/35; both fields start at 0, so
		// this returns true until petListInit or Php_13_2 has run.
		if (petCount >= bagContent)
						return true;
				else
						return false;
	}

	public class PetSort: IComparer<SimpleJSON.JSONNode>
	{
		/// <summary>
		/// Sorts by ascending position, so -1 comes before 0, 1 and so on; ties go to the higher
		/// pet_id, then the higher forwardlevel. Full ties return 0, and List.Sort is not stable.
		/// </summary>
		public int Compare(SimpleJSON.JSONNode PetOne,SimpleJSON.JSONNode PetTwo)
		{
			int petOnePosition = PetOne ["position"].AsInt;
			int petTwoPosition = PetTwo ["position"].AsInt;
			if (petOnePosition > petTwoPosition)
				return 1;
			else if (petOnePosition < petTwoPosition)
				return -1;
			if (PetOne ["pet_id"].AsInt > PetTwo ["pet_id"].AsInt)
				return -1;
			else if (PetOne ["pet_id"].AsInt < PetTwo ["pet_id"].AsInt)
				return 1;
			if (PetOne ["forwardlevel"].AsInt > PetTwo ["forwardlevel"].AsInt)
				return -1;
			else if (PetOne ["forwardlevel"].AsInt < PetTwo ["forwardlevel"].AsInt)
				return 1;
			return 0;
		}
	}

	public class PetPatchSort: IComparer<Goods>
	{
		public int Compare(Goods PatchOne,Goods PatchTwo)
		{
			// A fragment counts as combinable only when its count is strictly greater than
			// combineneeds; count 10 with needs 10 gives 0. Combinable fragments come first, then
			// more stars, then a larger count.
			int _canCombinePOne = PatchOne.getCount() > PatchOne.getCombineneeds() ? 1 : 0;
			int _canCombinePTwo = PatchTwo.getCount() > PatchTwo.getCombineneeds() ? 1 : 0;
			if (_canCombinePOne > _canCombinePTwo)
				return -1;
			else if (_canCombinePOne < _canCombinePTwo)
				return 1;
			if (PatchOne.getStars() > PatchTwo.getStars())
				return -1;
			else if (PatchOne.getStars() < PatchTwo.getStars())
				return 1;
			if (PatchOne.getCount() > PatchTwo.getCount())
				return -1;
			else if (PatchOne.getCount() < PatchTwo.getCount())
				return 1;
			return 0;
		}
	}
}
