/*
 * Drives a reusable icon cell for rewards and items. It fills the view's sprite, atlas,
 * background, coloured name and count from a reward string, a JSON info node or a Goods object. On
 * tap it opens a detail panel chosen from the stored type, itemType and id. Both setRewardInfo
 * overloads parse the reward with StringUtil.getRewardInfo, swap gender-specific fashion fields
 * when needed, then call setUIInfo, which records the state on_click reads later. The ChooseBag
 * overload also links the cell to an M_ChooseInReward group, so its select and unselect buttons
 * toggle membership in that shared selection.
 */
using UnityEngine;
using System.Text;
using SimpleJSON;

public class M_CommonIconSelect : ModelBase{

	public C_CommonIconSelect Controler;
	
	public V_CommonIconSelect Viewer;
	
	private JSONNode iconInfo;                     //道具的基本信息
	private int iconType;
	private int Iconcategory;

	private string id;                            //id,type用于显示详细信息


	private Goods m_Goods;
	private ChooseBag m_ChooseBag;
	private M_ChooseInReward m_ChooseInReward;
	
	private int type;
	private int itemType;                         //改图标实际类型(物品类型)
	
	public M_CommonIconSelect () {
		
	}
	
	public void init() {
		// Handlers are bound by method name string, so renaming on_click or the choose handlers
		// silently breaks these bindings.
		Viewer.IconBtn.onClick.Add(new EventDelegate (this, "on_click", new EventData (this, (string)null)));
		
		Viewer.UnChooseBtn.onClick.Add(new EventDelegate (this, "on_unChooseBtn_click", new EventData (this, (string)null)));
		Viewer.EnChooseBtn.onClick.Add(new EventDelegate (this, "on_enChooseBtn_click", new EventData (this, (string)null)));
	}
	
	public void Destroy() {
		
	}
	
	
	public void on_click() {
		
		// Branch order matters: type 4 is tested before any itemType, so a hero reward opens the
		// hero panel whatever itemType holds. itemType only changes when setUIInfo receives an
		// mInfo with a "type" key; otherwise it keeps its previous value.
		if (type == 4) {
			C_HeroInfo controler = new C_HeroInfo ();
			_root.MVCManagerInc.add_control ("C_HeroInfo", controler);
			
			Hero hero = _root.heroService.LoadSampleById (id);
			
			controler.Modeler.SetInfo (hero, 3);
		} else if (itemType == 7) {
			C_HeroInfo controler = new C_HeroInfo ();
			_root.MVCManagerInc.add_control ("C_HeroInfo", controler);
			
			// For itemType 7 the id is an sg_item row; its combine_id names the hero to show. If
			// several rows match, the last one read wins.
			string sql = "SELECT * FROM sg_item WHERE id = ?";
			
			SQLiteQuery sq = new SQLiteQuery (_root.ConnDBInc.DB, sql);
			sq.Bind (id);
			string combineId = string.Empty;
			while (sq.Step ()) {
				combineId = sq.GetString ("combine_id");
			}
			
			// The query is released before the hero is loaded, whether or not a row was found.
			sq.Release ();
			Hero hero = _root.heroService.LoadSampleById (combineId);
			
			controler.Modeler.SetInfo (hero, 3);
			
		} else if (itemType == 1) {
			Goods good = _root.BagDataInc.LoadSampleById (id);
			
			// A suit_id above zero selects the suit equipment panel; both panels register under
			// the same "C_EquipInfo" key.
			if (0 < good.getSuit_id ()) {
				C_SuitEquipInfo controler = new C_SuitEquipInfo ();
				_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
				controler.Modeler.SetInfo (good, 6);
			} else {
				C_EquipInfo controler = new C_EquipInfo ();
				_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
				controler.Modeler.SetInfo (good, 6);
			}
			
			
		} else if (itemType == 11) {
			
			Goods good = _root.BagDataInc.LoadSampleById (id);
			C_TreasureInfo controler = new C_TreasureInfo ();
			_root.MVCManagerInc.add_control ("C_TreasureInfo", controler);
			controler.Modeler.SetInfo (good, 5);
		} else if (type == 5) {
			// 宠物
			C_PetDetailInfo controler = new C_PetDetailInfo ();
			_root.MVCManagerInc.add_control ("C_PetDetailInfo", controler);
			controler.Modeler.setLookPetInfo (int.Parse (id));
		} else {
			// Type 1 rewards open nothing on tap; for example, a reward string starting with "1|"
			// just returns here.
			if (type == 1) {
				return;
			}
			C_PropItemTips controler = new C_PropItemTips ();
			_root.MVCManagerInc.add_control ("C_PropItemTips", controler);
			// iconInfo is the mInfo node from the last setUIInfo call that carried a "type" key,
			// including the count written into it there.
			controler.Modeler.setInfo (iconInfo);
		}
	}
	
	/// <summary>
	///设置该图标的基本信息 
	/// </summary>
	public void setUIInfo(int type, string icon, string iconbg, int stars, string name, string count, JSONNode mInfo = null) {
		
		// mInfo["id"], when present, overrides the id that setRewardInfo took from the reward
		// string just before this call.
		if (mInfo != null && mInfo["type"] != null) {
			iconInfo = mInfo;
			itemType = int.Parse(mInfo["type"]);
			id = mInfo["id"];
		}

		this.type = type;
		
		Viewer.IconBg.spriteName = iconbg;
		Viewer.Icon.spriteName = icon;
		// The colour level comes from the background sprite name and is reused for the name prefix
		// and the hero tag.
		int colorLv = ColorBgUtil.getColorLvByBgColor(iconbg);
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(colorLv) + name;
		Viewer.Nums.text = count;
		
		// Both extras are hidden on every call so nothing from an earlier call stays visible; the
		// cases below turn them back on only when needed.
		Viewer.SuitEffect.SetActive(false);
		Viewer.Tag.gameObject.SetActive(false);
		
		switch (type) {
		case 1 :					//资源图标
			Viewer.Icon.atlas = Viewer.Atlas[0];
			
			if(mInfo!= null && mInfo["type"].AsInt ==0){
				Viewer.IconBg.spriteName = ColorBgUtil.BgColorPic_Resource;
			}
			
			break;
		case 3: 					//item
			// This case needs a non-null mInfo; the count is stored in it so the tip opened from
			// on_click can show it as info["count"].
			mInfo["count"] = count;
			
			if (itemType == 1 || itemType == 5 || itemType == 14) {
				Viewer.Icon.atlas = Viewer.Atlas[2];
				if (0 < mInfo["suit_id"].AsInt) {
					Viewer.SuitEffect.SetActive (true);
				}
			} else if (itemType == 7) {
				Viewer.Icon.atlas = Viewer.Atlas[1];
				Viewer.Tag.spriteName = StringUtil.getTagNameByHeromark (0);
				Viewer.Tag.gameObject.SetActive(true);
			} else if (itemType == 12) {
				Viewer.Icon.atlas = Viewer.Atlas[3];
			} else if (itemType == 13) {
				Viewer.Icon.atlas = Viewer.Atlas[4];
			} else if (itemType == 14) {
				Viewer.Icon.atlas = Viewer.Atlas[0];
			} else {
				Viewer.Icon.atlas = Viewer.Atlas[0];
			}
			break;
		case 4: 					//hero
			Viewer.Icon.atlas = Viewer.Atlas[1];
			
			// The tag appears only for a heromark above zero, coloured by the background's colour
			// level.
			int heromark = mInfo["heromark"].AsInt;
			if (heromark > 0) {
				Viewer.Tag.spriteName = ColorBgUtil.getTagColorBgIndex(colorLv);
				Viewer.Tag.gameObject.SetActive(true);
			}
			break;
		case 5:						// pet
			Viewer.Icon.atlas = Viewer.Atlas[0];
			break;
		default:
			break;
		}
	}
	
	public void setRewardInfo(string reward) {
		JSONNode result = StringUtil.getRewardInfo (_root, reward);

		// The gender swap applies only when the outer reward type is 3 and the inner item type is
		// 14.
		if (result["mInfo"]["type"].AsInt == 14 && result["type"].AsInt == 3) {
			result = setFashionDressIcon (result);
		}
		
		// The reward string is pipe-separated with the type first and the id second; for example,
		// "4|123" gives type 4 and id "123".
		string[] rewardinfo = reward.Split ('|');
		id = rewardinfo [1];
		type = int.Parse (rewardinfo [0]);
		
		setUIInfo(type, result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value, result["count"], result["mInfo"]);
	}

	/// <summary>
	/// Takes its reward from the ChooseBag and keeps both objects for the choose button handlers,
	/// which fail unless this overload ran first.
	/// </summary>
	public void setRewardInfo(ChooseBag chBag, M_ChooseInReward chooseInReward) {

		m_ChooseBag = chBag;
		m_ChooseInReward = chooseInReward;

		m_ChooseBag.setEnActivedBtn (Viewer.UnChooseBtn);
		m_ChooseBag.setUnActivedBtn (Viewer.EnChooseBtn);

		string reward = chBag.getReward ();

		JSONNode result = StringUtil.getRewardInfo (_root, reward);
		
		if (result["mInfo"]["type"].AsInt == 14 && result["type"].AsInt == 3) {
			result = setFashionDressIcon (result);
		}
		
		string[] rewardinfo = reward.Split ('|');
		id = rewardinfo [1];
		type = int.Parse (rewardinfo [0]);
		
		setUIInfo(type, result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value, result["count"], result["mInfo"]);

	}

	/// <summary>
	/// Sets only the visuals; type, itemType and id are left unchanged, so tapping still follows
	/// the earlier state.
	/// </summary>
	public void setInfoByGoods(Goods good) {
		m_Goods = good;

		Viewer.Icon.spriteName = good.getSmallIcon ();
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex (good.getColor ());
		Viewer.Nums.text = good.getCount ().ToString ();
		Viewer.Name.text = good.getName ();
	}
	
	/// <summary>
	/// Edits the node in place and returns it. The gender-resolved icon is copied into both icon
	/// and mInfo.icon1, and the name into both name levels.
	/// </summary>
	private JSONNode setFashionDressIcon(JSONNode result)
	{
		int gender = _root.UserInfo["gender"].AsInt;

		string icon = splitFashionJson(result["icon"].Value, gender);
		string name = splitFashionJson(result["name"].Value, gender);
		string intro = splitFashionJson(result["mInfo"]["intro"].Value, gender);
		string icon2 = splitFashionJson(result["mInfo"]["icon2"].Value, gender);

		result["icon"].Value = icon;
		result["name"].Value = name;
		result["mInfo"]["name"].Value = name;
		result["mInfo"]["intro"].Value = intro;
		result["mInfo"]["icon1"].Value = icon;
		result["mInfo"]["icon2"].Value = icon2;

		return result;
	}
	
	/// <summary>
	/// Each string holds comma-separated per-gender entries of the form "x|value". Gender 0 reads
	/// entry 1; any other gender reads entry 0. For example, "a|hatA,b|hatB" gives "hatB" for
	/// gender 0 and "hatA" for gender 1. Any missing piece returns the input unchanged.
	/// </summary>
	private string splitFashionJson(string oldStr, int gender)
	{
		gender = (gender == 0) ? 1 : 0;
		if (string.IsNullOrEmpty(oldStr)) {
			return oldStr;
		}
		// ","[0] is the char ',', which selects the char overload of Split.
		string[] parts = oldStr.Split(","[0]);
		if (parts.Length <= gender) {
			return oldStr;
		}
		string oldStr1 = parts[gender];
		string[] subParts = oldStr1.Split("|"[0]);
		if (subParts.Length < 2) {
			return oldStr;
		}
		string newStr = subParts[1];
		return newStr;
	}
	
	/// <summary>
	/// The group first deactivates the other cells' buttons, then this bag is marked and added,
	/// then this cell's buttons swap.
	/// </summary>
	public void on_enChooseBtn_click () {

		m_ChooseInReward.unActiveOtherBtn ();
		m_ChooseBag.setIsSelected (true);
		m_ChooseInReward.addChBagSelectState (m_ChooseBag);

		Viewer.UnChooseBtn.gameObject.SetActive (true);
		Viewer.EnChooseBtn.gameObject.SetActive (false);

	}

	/// <summary>
	/// Mirrors selection: unmarks the bag, removes it from the group and restores the select
	/// button.
	/// </summary>
	public void on_unChooseBtn_click () {
		
		m_ChooseBag.setIsSelected (false);
		m_ChooseInReward.removeChBagSelectState (m_ChooseBag);

		Viewer.UnChooseBtn.gameObject.SetActive (false);
		Viewer.EnChooseBtn.gameObject.SetActive (true);
	}
}
