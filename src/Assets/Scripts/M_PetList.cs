/*
 * Builds a list of pets not placed in any slot, one C_PetItem row per pet, and tracks which one is
 * chosen. A row's choose button calls setAllPetUnselected, which clears every row's marker and
 * remembers that pet; confirm then passes it to PetMain's setEatPetInfo. Return, confirm and
 * Destroy each add the C_PetMain controller again, and return and a successful confirm also
 * refetch the pet list.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// 精灵装备列表
/// </summary>
public class M_PetList : ModelBase
{
	public V_PetList Viewer;
	public C_PetList Controler;
	
	/// <summary>
	/// Every row made by petListInit, kept so selection and show-mode changes reach all of them.
	/// </summary>
	private List<C_PetItem> allPets;
	/// <summary>
	/// petId is the chosen pet's record id, 0 meaning nothing is chosen; petDbId is its sg_pet id.
	/// </summary>
	private int petId;
	private string petIcon;
	private int petStar;
	private int petColor;
	
	private int petDbId;
	
	private int battleOrNot;
	
	
	private string skillP = string.Empty;
	
	public void init(){
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this,"on_ReturnBtn_click",new EventData(this,null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_ConfirmBtn_click",new EventData(this,null)));
		allPets = new List<C_PetItem>();
	}
	
	public void Destroy(){
		_root.MVCManagerInc.add_control("C_PetMain",new C_PetMain());
	}
	
	public void on_ReturnBtn_click(EventData e){
		requestAllPet();
		_root.MVCManagerInc.add_control("C_PetMain",new C_PetMain());
		_root.MVCManagerInc.del_control("C_PetList");
	}
	
	public void requestAllPet(){
		JSONNode js = new JSONClass();
		js["code"] = "26-1";
		js["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(js,true);
	}
	
	public void on_ConfirmBtn_click(EventData e){
		
		// petId is 0 until a row is chosen and is reset to 0 after confirming, so confirming again
		// without a choice shows tip 10365.
		if (petId==0) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10365));
		}else {
			GameObject.Find("PetMain").GetComponent<M_PetMain>().setEatPetInfo(petId,petIcon,petStar,petColor,skillP, petDbId);
			requestAllPet();
			_root.MVCManagerInc.del_control("C_PetList");		
			petId = 0;
		}
		
		_root.MVCManagerInc.add_control("C_PetMain",new C_PetMain());
		
	}
	
	public void petListInit(JSONArray petList, int _position, int _petId, bool _type, int _battleOrNot = 0){
		battleOrNot = _battleOrNot;
		// Slotted pets (position not -1) are removed from the passed array itself, and i-- keeps
		// the index on the entry that moved up; e.g. positions [-1, 2, -1] leave two entries,
		// built as item0 and item1.
		for(int i=0;i<petList.Count;i++){
			JSONNode js = petList[i];
			int position = js["position"].AsInt;
			if (position != -1) {
				petList.Remove(js);
				i--;
			}
		}
		int count = petList.Count;
		Transform pg = Viewer.PetListGrid.transform;
		for (int i=0; i<count; i++) {
			JSONNode json = petList[i];
			Transform tf = Instantiate (Viewer.PetItemT) as Transform;
			tf.name = "item"+i;
			tf.parent = pg;
			tf.localPosition = Vector3.zero;
			tf.localScale = Vector3.one;
			C_PetItem item = new C_PetItem();
			allPets.Add(item);
			item.Build(tf.gameObject,this.transform);
			item.Modeler.setInfo(json,_position,_petId, _battleOrNot);
		}
		// _type decides whether the bottom confirm area is shown.
		if (_type) {
			Viewer.BottomT.gameObject.SetActive(true);
		}else {
			Viewer.BottomT.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 显示确认按钮
	/// </summary>
	public void setShowType(){
		// Shows the confirm area and switches every row from its select button to its check
		// marker.
		Viewer.BottomT.active = true;
		int allCount = allPets.Count;
		for (int i=0; i<allCount; i++) {
			C_PetItem item = allPets[i];
			item.Modeler.setShow();
		}
	}
	
	public void setAllPetUnselected(int _petId,string _petIcon,int _petStar,int _petColor,string _petProvideSkillPoint, int _petDbId){
		
		petDbId = _petDbId;
		
		int allCount = allPets.Count;
		skillP = _petProvideSkillPoint;
		for (int i=0; i<allCount; i++) {
			C_PetItem item = allPets[i];
			item.Modeler.setUnselected();
		}
		// Skill points count as gained only when the chosen pet's sg_pet id equals PetMain's
		// current pet id; otherwise 0 is shown.
		Viewer.SelectNum.text = "1";
		int currentEatPetId = GameObject.Find("PetMain").GetComponent<M_PetMain>().getCurrentPetId();
		if(_petDbId == currentEatPetId){
			Viewer.GotSkillPoint.text = _petProvideSkillPoint;
		}else{
			Viewer.GotSkillPoint.text = "0";
		}		
		petId = _petId;
		petIcon = _petIcon;
		petStar = _petStar;
		petColor = _petColor;
	}
	
	public void setNoPetDesActive(bool isActive) {
		Viewer.NoPetDec.gameObject.SetActive(isActive);
	}
}
