/*
 * Drives the pet detail panel. It reads a pet's server JSON and its rows in the local sg_pet and
 * sg_pet_skill SQLite tables, then fills the viewer's picture, name, stars, talent skills and
 * owned skill slots. init must run first: it wires the buttons and creates the skill pool.
 * setPetInfo then stores the fields that setSkillShow and setGottenSkillShow read. setLookPetInfo
 * shows a pet by table id alone and hides the level, change and unload controls. Button handlers
 * send socket messages or swap MVC controllers, and Destroy restores the pet main controller and
 * frees the panel's textures.
 */
using System.Collections.Generic;
using UnityEngine;

public class M_PetDetailInfo : ModelBase {

	public V_PetDetailInfo Viewer;
	public C_PetDetailInfo Controler;

	/// <summary>
	/// 宠物 id
	/// </summary>
	private int petId;

	/// <summary>
	/// Set from the pet's "pet_id" (or the id given to setLookPetInfo) as text, and passed to the
	/// skill preview so it can list skills for that table row.
	/// </summary>
	private string petDbId;

	/// <summary>
	/// 位置position
	/// </summary>
	private int position;

	/// <summary>
	/// 宠物 list sonJson
	/// </summary>
	private SimpleJSON.JSONArray petListInfo;

	/// <summary>
	/// battle 0 未出战  1 出战
	/// </summary>
	private int battleOrNot;

	/// <summary>
	/// database jsoninfo
	/// </summary>
	private SimpleJSON.JSONNode petDbInfo;

	/// <summary>
	/// project petinfo
	/// </summary>
	private SimpleJSON.JSONNode petInfo;

	/// <summary>
	/// 技能上限
	/// </summary>
	private int maxSkillNum;

	/// <summary>
	/// 是否有可替换上级宠物
	/// </summary>
	private bool isBagHasEquip;

	/// <summary>
	/// Pool of skill slot controllers that lives across calls to setGottenSkillShow. Slots are
	/// reused by index and only created when the pool is shorter than maxSkillNum.
	/// </summary>
	private List<C_PetSkillItem> allSkills;

	/// <summary>
	/// 天赋技能
	/// </summary>
	private SimpleJSON.JSONNode petSkillActivedInfo;

	/// <summary>
	/// 天赋技能激活num
	/// </summary>
	private int petSkillActivedCount;

	/// <summary>
	/// Set in setPetInfo from the pet's color before the talent pass runs. setPetKillActived uses
	/// it for the name and intro of activated talents.
	/// </summary>
	private UnityEngine.Color actived_color;

	/// <summary>
	/// Grey given to every talent's name and intro before the activation check may recolor them.
	/// </summary>
	private UnityEngine.Color unActived_color= new UnityEngine.Color(0.5058824f, 0.5058824f, 0.5058824f);

	/// <summary>
	/// Layout arrays picked in setSkillShow for the current talent count. Pic and Word hold two
	/// entries per talent; Actived holds one.
	/// </summary>
	private UISprite[] talentPic;

	private UILabel[] talentWord;

	private UISprite[] talentActived;



    public M_PetDetailInfo()
    {
    }

	public void init() {
		// EventDelegate finds each handler by its method name string, so renaming a handler
		// without changing its string here breaks the button.
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.ChangePetBtn.onClick.Add(new EventDelegate(this, "on_ChangePetBtn_click", new EventData(this, null)));
		Viewer.UnloadBtn.onClick.Add(new EventDelegate(this, "on_UnloadBtn_click", new EventData(this, null)));
		Viewer.SkillPreviewBtn.onClick.Add(new EventDelegate(this,"on_SkillPreviewBtn_click", new EventData(this, null)));
		// Must exist before setGottenSkillShow runs, because that method indexes and grows this
		// list.
		allSkills = new List<C_PetSkillItem>();
	}
	
	public void Destroy() {
		// Closing the panel re-adds the main pet controller. The release key matches the one used
		// by every LoadTexture call in this class.
		_root.MVCManagerInc.add_control("C_PetMain",new C_PetMain());
		SceneConfig.instance().ReleaseTexture("PetDetailInfo");
	}

	/// <summary>
	/// 宠物信息请求
	/// </summary>
	public void petInfoRequest()
	{
		SimpleJSON.JSONNode _jAll = new SimpleJSON.JSONClass ();
		// Sent with empty data; the second argument to send_to_socket_php is passed as true, as in
		// the unload request.
		_jAll ["code"] = "26-1";
		_jAll ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (_jAll, true);
	}

	/// <summary>
	/// 宠物卸下
	/// </summary>
	public void petUnloadRequest()
	{
		SimpleJSON.JSONNode _jAll = new SimpleJSON.JSONClass ();
		_jAll ["code"] = "26-3";
		_jAll ["data"] = new SimpleJSON.JSONClass ();
		// The unload message identifies the pet by the server-side id read from "id" in
		// setPetInfo, not by its table id.
		_jAll ["data"] ["user_pet_id"].AsInt = petId;
		_root.NetProxyInc.send_to_socket_php (_jAll, true);
	}

	public void on_CloseBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_PetDetailInfo");
	}
	
	public void on_ChangePetBtn_click(EventData e)
	{
		// The detail panel is removed before the list opens. The list gets the bag flag, the slot
		// position, the pet id and its battle state so it can start from this pet.
		_root.MVCManagerInc.del_control("C_PetDetailInfo");
		C_PetList mPetList = new C_PetList();
		_root.MVCManagerInc.add_control("C_PetList", mPetList);
		mPetList.Modeler.setNoPetDesActive(isBagHasEquip);

		_root.MVCManagerInc.hide_control("C_PetMain");
		mPetList.Modeler.petListInit(petListInfo, position, petId, false, battleOrNot);
	}
	
	public void on_UnloadBtn_click(EventData e)
	{
		// A pet whose battle value is 1 is refused with a localized tip. Any other value sends the
		// unload message, then a fresh info request, then tells the PetMain object to update. The
		// panel closes in both cases.
		if (battleOrNot == 1) {
			//出战状态不可以卸下
			string _content = _root.getLanguageByCode(10360);
			SceneConfig.instance().show_systemTips(_content);
		} else {
			petUnloadRequest();
			petInfoRequest();
			//卸下阵后and whole pet info emit
			GameObject.Find("PetMain").GetComponent<M_PetMain>().setAfterUnloadInfo();
		}
		_root.MVCManagerInc.del_control("C_PetDetailInfo");
	}

	/// <summary>
	/// 技能预览
	/// </summary>
	/// <param name="e">E.</param>
	public void on_SkillPreviewBtn_click(EventData e)
	{
		C_PetSkillPreview mPetSkillPreview = new C_PetSkillPreview();
		_root.MVCManagerInc.add_control("C_PetSkillPreview", mPetSkillPreview);
		// The preview is driven by the table id string, not by the owned pet's id.
		mPetSkillPreview.Modeler.allAvaliableSkillInit(petDbId);
	}


	/// <summary>
	/// Entry point for an owned pet. The order matters: the sg_pet query sets petDbInfo,
	/// maxSkillNum and actived_color, which setSkillShow and setGottenSkillShow need.
	/// </summary>
	public void setPetInfo(SimpleJSON.JSONNode _petInfo, SimpleJSON.JSONArray _petListInfo, bool isBagHasEquip) 
	{
		this.isBagHasEquip = isBagHasEquip;
		this.petInfo = _petInfo;
		this.petListInfo = _petListInfo;
		petId = _petInfo ["id"].AsInt;
		position = _petInfo ["position"].AsInt;
		battleOrNot = _petInfo ["battle"].AsInt;
		SimpleJSON.JSONNode result;
		// The id is pulled through AsInt, so the query only ever carries a number.
		string strSql = "SELECT * FROM sg_pet WHERE id=" + _petInfo["pet_id"].AsInt;
		petDbId = _petInfo["pet_id"];
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, strSql);
		while (qr.Step())
		{							
			result = qr.GetOneData();
			petDbInfo = result;
			string _petIcon = (string)result["icon1"];
			// maxSkillNum decides how many skill slots setGottenSkillShow builds and which grid it
			// uses.
			maxSkillNum = result["maxskillnums"].AsInt;
			Viewer.PetTexture.mainTexture = SceneConfig.instance().LoadTexture("pet/" + _petIcon, "PetDetailInfo");
			Viewer.PetTexture.MakePixelPerfect();
			Viewer.PetTexture.transform.localScale = new Vector3(0.66f, 0.66f,0.66f);
			Viewer.PetName.text = (string)result["name"];
			int _stars = result["stars"].AsInt;
			int _color = result["color"].AsInt;
			Viewer.PetName.color = ColorBgUtil.getColorBgIndex(_color);
			actived_color = ColorBgUtil.getColorBgIndex(_color);
			// Only 3, 4 and 5 stars turn on a star marker; any other value leaves all three as
			// they were.
			if (_stars == 3) {
				Viewer.ThreeStarT.active = true;
			} else if (_stars == 4){
				Viewer.FourStarT.active = true;
			} else if (_stars == 5){
				Viewer.FiveStarT.active = true;
			}
		}
		qr.Release();
		petSkillActivedInfo = _petInfo ["skillactivetalent"];
		petSkillActivedCount = _petInfo ["skillactivelevel"].AsInt;
		setSkillShow ();
		setGottenSkillShow();
		Viewer.PetLevel.text = (string)_petInfo["forwardlevel"];
	}

	public void setSkillShow()
	{
		string _pspin = (petDbInfo ["specialskill"] as object).ToString ();
		if (_pspin.Contains("0|0|1000")) {
			Viewer.SpeciallSkillT.active = false;
		} else {
			Viewer.SpeciallSkillT.active = false;
		}
		string _talents = (string)petDbInfo["talentskill"];
		string[] _talent = _talents.Split (',');
		// All four talent layouts are hidden first, so a layout left on by an earlier call does
		// not stay visible. Only counts of 2, 3, 4 or 6 then turn one back on.
		closeTalentSkillsView (false);
		if (_talent.Length == 2) {
			Viewer.TwoTalentSkillT.active = true;
		} else if (_talent.Length == 3) {
			Viewer.ThreeTalentSkillT.active = true;
		} else if (_talent.Length == 4) {
			Viewer.FourTalentSkillT.active = true;
		} else if (_talent.Length == 6) {
			Viewer.SixTalentSkillT.active = true;
		}
		// Each talent id from the comma list is looked up in sg_pet_skill. A part that does not
		// parse leaves TryParse's id at 0.
		for (int i = 0; i < _talent.Length; i++) {
			SimpleJSON.JSONNode result1;
			int _talentId;
			int.TryParse(_talent[i], out _talentId);
			string strSql = "SELECT * FROM sg_pet_skill WHERE id=" + _talentId;
			SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, strSql);
			while (qr.Step())
			{							
				result1 = qr.GetOneData();
				int _talentLength = _talent.Length;
				if (_talentLength == 2) {
					talentPic = Viewer.TwoPic;
					talentWord = Viewer.TwoWord;
					talentActived = Viewer.TwoActived;
				}else if(_talentLength == 3){
					talentPic = Viewer.ThreePic;
					talentWord = Viewer.ThreeWord;
					talentActived = Viewer.ThreeActived;
				}else if(_talentLength == 4){
					talentPic = Viewer.FourPic;
					talentWord = Viewer.FourWord;
					talentActived = Viewer.FourActived;
				}else if(_talentLength == 6){
					talentPic = Viewer.SixPic;
					talentWord = Viewer.SixWord;
					talentActived = Viewer.SixActived;
				}
				// Slot i of the chosen layout takes Pic and Word entries 2i and 2i+1. For example,
				// the third talent (i = 2) fills entries 4 and 5.
				setTalentSkillsTextAndColor(talentPic, talentWord, i, _talentLength, result1);
			}
			qr.Release();
		}

	}
	
	/// <summary>
	/// Entry 2i gets the quality background and the name, and entry 2i+1 gets the icon and the
	/// intro, both grey. The activation check then runs on the same slot.
	/// </summary>
	private void setTalentSkillsTextAndColor(UISprite[] talentSkillPic, UILabel[] talentSkillWord, int index, int talentCount, SimpleJSON.JSONNode dbInfo)
	{
		int _color = dbInfo["quality"].AsInt;
		talentSkillPic[2 * index].spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
		talentSkillPic [2 * index + 1].spriteName = dbInfo ["icon"].Value; 
		
		talentSkillWord [2 * index].text = dbInfo ["name"].Value;
		talentSkillWord[2 * index].color = unActived_color;
		talentSkillWord [2 * index + 1].text =dbInfo ["intro"].Value;
		talentSkillWord[2 * index + 1].color = unActived_color;
		setPetKillActived (dbInfo ["id"].AsInt, index, talentCount);
	}

	/// <summary>
	/// Compares the talent id with the first petSkillActivedCount entries of the pet's activated
	/// list. On a match it shows the slot's marker in talentActived[index] and recolors both text
	/// entries with actived_color. It reads the layout fields, so it depends on setSkillShow having
	/// set them.
	/// </summary>
	private void setPetKillActived(int id, int index, int length)
	{
		if (petSkillActivedCount > 0) {
			int i = index * 2;
			for (int j = 0; j < petSkillActivedCount; j++) {
				if (petSkillActivedInfo[j].AsInt == id) {
					talentActived[index].active = true;
					talentWord[i].color = actived_color;
					talentWord[i + 1].color = actived_color;
				}
			}
		}
	}

	private void closeTalentSkillsView(bool isActive)
	{
		Viewer.TwoTalentSkillT.gameObject.SetActive(isActive);
		Viewer.ThreeTalentSkillT.gameObject.SetActive(isActive);
		Viewer.FourTalentSkillT.gameObject.SetActive(isActive);
		Viewer.SixTalentSkillT.gameObject.SetActive(isActive);
	}


	public void setGottenSkillShow()
	{
		// bufflist is put in descending order of petskill_id by swapping whenever a later entry is
		// larger. Example: ids 3,7,5 become 7,3,5 after i=0 and 7,5,3 after i=1.
		SimpleJSON.JSONNode _petskillInfo = petInfo ["buff"] ["bufflist"];
		string _attendKill = (string)petInfo["skilldata"];
		int info = _petskillInfo.Count;
		//排序
		for (int i = 0; i < info - 1; i++) {
			int maxInt = _petskillInfo[i]["petskill_id"].AsInt;
			for (int j = i + 1; j < info; j++) {
				maxInt = _petskillInfo[i]["petskill_id"].AsInt;
				int _tempint = _petskillInfo[j]["petskill_id"].AsInt;
				if (_tempint > maxInt) {
					SimpleJSON.JSONNode temp = _petskillInfo[i];
					_petskillInfo[i] = _petskillInfo[j];
					_petskillInfo[j] = temp;
				}
			}
		}

		Transform _targetGrid;
		int count = allSkills.Count;
		// Declared once outside the slot loop, so a slot whose id has no match in skilldata keeps
		// the value from an earlier slot.
		int skillPriority = 0; //修改多技能显示bug
		//判断宠物技能位数
		if (maxSkillNum <= 4) {
			Viewer.NormalSkillT.active = false;
			Viewer.NormalSkillT2.active = true;
			_targetGrid = Viewer.SkillGrid2.transform;
		} else {
			Viewer.NormalSkillT2.active = false;
			Viewer.NormalSkillT.active = true;
			_targetGrid = Viewer.SkillGrid.transform;
		}
		// Every slot below maxSkillNum is shown. It reuses the pooled item when one exists and
		// otherwise instantiates SkillItemT under the chosen grid. Slots below the bufflist count
		// show that skill; the rest get the "suo" sprite at 38x54 with text hidden.
		for (int i = 0; i < maxSkillNum; i++) {
			if (i < count) {
				//show view
				C_PetSkillItem _petSkillItem = allSkills[i];
				//九大特技点击关闭
				(_petSkillItem.Viewer.SkillPic.transform.GetComponent("BoxCollider") as BoxCollider ).enabled = false;
				if (i < info) {
					//修改多技能显示bug
					int frontPetSkillId = _petskillInfo[i]["petskill_id"].AsInt;
					string[] _attendSplit = _attendKill.Split(',');
					for (int j = 0; j < _attendSplit.Length; j++) {
						// Each skilldata entry is split on '|': field 0 is matched against the
						// skill id, and field 2 is parsed as the priority handed to setShowView.
						string skillId = _attendSplit[j].Split('|')[0];
						if (int.Parse(skillId) == frontPetSkillId) {
							skillPriority = int.Parse(_attendSplit[j].Split('|')[2]);
						}
					}
					_petSkillItem.Modeler.setShowView(petInfo, _petskillInfo[i], skillPriority, false);
				} else {
					_petSkillItem.Viewer.SkillPic.atlas = _petSkillItem.Viewer.PetAtlas[1];
					_petSkillItem.Viewer.SkillPic.width = 38;
					_petSkillItem.Viewer.SkillPic.height = 54;
					_petSkillItem.Viewer.SkillPic.spriteName = "suo";
					_petSkillItem.Viewer.TextT.active = false;
				}
				_petSkillItem.setViewActive(true);
			} else {
				//算法生成
				Transform _tempSkillItem = GameObject.Instantiate(Viewer.SkillItemT) as Transform;
				_tempSkillItem.name = "skill" + i;
				_tempSkillItem.parent = _targetGrid;
				_tempSkillItem.localPosition = Vector3.zero;
				_tempSkillItem.localScale = Vector3.one;
				C_PetSkillItem _petSkillItem = new C_PetSkillItem();
				allSkills.Add(_petSkillItem);
				_petSkillItem.Build(_tempSkillItem.gameObject, transform);
				//九大特技点击关闭
				(_petSkillItem.Viewer.SkillPic.transform.GetComponent("BoxCollider") as BoxCollider ).enabled = false;
				if (i < info) {
					int frontPetSkillId = _petskillInfo[i]["petskill_id"].AsInt;
					string[] _attendSplit = _attendKill.Split(',');
					for (int j = 0; j < _attendSplit.Length; j++) {
						string skillId = _attendSplit[j].Split('|')[0];
						if (int.Parse(skillId) == frontPetSkillId) {
							skillPriority = int.Parse(_attendSplit[j].Split('|')[2]);
						}
					}
					_petSkillItem.Modeler.setShowView(petInfo, _petskillInfo[i], skillPriority, false);
				} else {
					_petSkillItem.Viewer.SkillPic.atlas = _petSkillItem.Viewer.PetAtlas[1];
					_petSkillItem.Viewer.SkillPic.width = 38;
					_petSkillItem.Viewer.SkillPic.height = 54;
					_petSkillItem.Viewer.SkillPic.spriteName = "suo";
					_petSkillItem.Viewer.TextT.active = false;
				}
				_petSkillItem.setViewActive(true);
			}
		}
		// Pooled items beyond maxSkillNum, left from an earlier pet with more slots, are hidden
		// rather than destroyed.
		for (int i = maxSkillNum; i < count; i++) {
			C_PetSkillItem _petSkillItem = allSkills[i];
			_petSkillItem.setViewActive(false);
		}
		Viewer.SkillGrid.Reposition();
		string skillData = (string)petInfo["skilldata"];
		// Returns early when the skilldata text is empty. Otherwise it counts entries whose first
		// field is "0" and resets that many slots from the end of skilldata's length.
		if (petInfo["skilldata"].ToString() == string.Empty) {
			return;
		} else {
			string[] skillPriorityArray = skillData.Split(',');
			int sL = skillPriorityArray.Length;
			int skickPriorityCount = 0;
			for (int i = 0; i < sL; i++) {
				string[] eachSp = skillPriorityArray[i].Split('|');
				if (eachSp[0].Equals("0")) {
					skickPriorityCount += 1;
				}
			}
			// Example: with three skilldata entries, two of them starting with "0", allSkills[2]
			// and allSkills[1] switch to PetAtlas[0] with no sprite. This needs allSkills to hold
			// at least as many items as skilldata has entries.
			for (int i = 0; i < skickPriorityCount; i++) {
				allSkills[sL - i - 1].Viewer.SkillPic.atlas = allSkills[sL - i -1].Viewer.PetAtlas[0];
				allSkills[sL - i - 1].Viewer.SkillPic.spriteName = string.Empty;
			}
		}
	}

	/// <summary>
	/// View-only mode for a table pet: no owned skills or activation. The name color comes from the
	/// star count instead of the color column.
	/// </summary>
	public void setLookPetInfo(int petId)
	{
		petDbId = petId + string.Empty;
		SimpleJSON.JSONNode result;
		string strSql = "SELECT * FROM sg_pet WHERE id=" + petId;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, strSql);
		while (qr.Step())
		{							
			result = qr.GetOneData();
			string _petIcon = (string)result["icon1"];
			Viewer.PetTexture.mainTexture = SceneConfig.instance().LoadTexture("pet/" + _petIcon, "PetDetailInfo");
			Viewer.PetTexture.MakePixelPerfect();
			Viewer.PetTexture.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
			Viewer.PetName.text = (string)result["name"];
			Viewer.NormalSkillT.active = false;
			int _stars = result["stars"].AsInt;
			if (_stars == 3) {
				Viewer.ThreeStarT.active = true;
				Viewer.PetName.color = new Color(0f, 1f, 0f, 1f);
			} else if (_stars == 4){
				Viewer.FourStarT.active = true;
				Viewer.PetName.color = new Color(0f, 1f, 1f, 1f);
			} else if (_stars == 5){
				Viewer.FiveStarT.active = true;
				Viewer.PetName.color = new Color(1f, 0f, 1f, 1f);
			}
			
			string _pspin = (result ["specialskill"] as object).ToString ();
			if (_pspin.Contains("0|0|1000")) {
				Viewer.SpeciallSkillT.active = false;
			} else {
				Viewer.SpeciallSkillT.active = false;
			}
			
			string _talents = (string)result["talentskill"];
			string[] _talent = _talents.Split (',');
			
			//隐藏天赋技能
			if (_talent.Length == 2) {
				Viewer.ThreeTalentSkillT.active = false;
				Viewer.TwoTalentSkillT.active = true;
			} else if (_talent.Length == 3) {
				Viewer.TwoTalentSkillT.active = false;
				Viewer.ThreeTalentSkillT.active = true;
			}
			for (int i = 0; i < _talent.Length; i++) {
				SimpleJSON.JSONNode result1;
				int _talentId;
				int.TryParse(_talent[i], out _talentId);
				string strSql1 = "SELECT * FROM sg_pet_skill WHERE id=" + _talentId;
				SQLiteQuery qr1 = new SQLiteQuery(_root.ConnDBInc.DB, strSql1);
				while (qr1.Step())
				{							
					result1 = qr1.GetOneData();
					int _color =result1["quality"].AsInt;
					if(_talent.Length == 2){
						Viewer.TwoPic[2 * i].spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
						Viewer.TwoPic[2 * i + 1].spriteName = (string)result1 ["icon"];
						Viewer.TwoWord[2 * i].text = ColorBgUtil.getNameColorBgIndex(_color) + (string)result1 ["name"];
						Viewer.TwoWord[2 * i + 1].text = ColorBgUtil.getNameColorBgIndex(_color) + (string)result1 ["intro"];
					}else if(_talent.Length == 3){
						Viewer.ThreePic[2 * i].spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
						Viewer.ThreePic[2 * i + 1].spriteName = (string)result1["icon"];
						Viewer.ThreeWord[2 * i].text = ColorBgUtil.getNameColorBgIndex(_color) + (string)result1 ["name"];
						Viewer.ThreeWord[2 * i + 1].text = ColorBgUtil.getNameColorBgIndex(_color) + (string)result1 ["intro"];
					}
				}
				qr1.Release();
			}
			
		}
		qr.Release();
		//等级暂且不管
		Viewer.PetLevel.transform.parent.gameObject.SetActive (false);
		Viewer.ChangePetBtn.gameObject.SetActive (false);
		Viewer.UnloadBtn.gameObject.SetActive (false);
	}

}
