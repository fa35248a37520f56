/*
 * Runs the lead hero's fashion screen. initView finds the worn fashion among the owned ones in the
 * bag, and showFashion draws either that fashion or the undressed state. Button handlers open the
 * fashion list, the wardrobe or the strengthening screen, or send 18-11 to take the fashion off.
 * The 18-10 and 18-11 answers come back through Php_18_10 and Php_18_11, which refresh hero and
 * bag data from the reply before redrawing. The fashion picked in the list reaches this model
 * through setFashionListBackData, and it must be set before the 18-10 answer arrives for the
 * screen to show it.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

//主角时装穿戴: 18-10 穿上(由时装列表项发送), 18-11 脱下
public class M_FashionDress : ModelBase {
	public C_FashionDress Controler;
	public V_FashionDress Viewer;

	//1: 由阵容进入
	private int comeInType;
	/// <summary>
	/// The worn fashion, or null when none is worn; showFashion picks its widgets by this, and the
	/// take-off request reads its item id.
	/// </summary>
	private FashionData m_FashionData;
	//时装列表选中要穿上的时装
	private FashionData backData;

	/// <summary>
	/// Handlers are bound by method name as a string, so each name here must match an on_..._click
	/// method below; both the add and the change button open the same list. Destroy removes the
	/// same two server event names, so the two lists must change together.
	/// </summary>
	public void init() {
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.FashionHouseBtn.onClick.Add(new EventDelegate(this, "on_FashionHouseBtn_click", new EventData(this, null)));
		Viewer.AddFashionDressBtn.onClick.Add(new EventDelegate(this, "on_FashionList_click", new EventData(this, null)));
		Viewer.ChageFashionDressBtn.onClick.Add(new EventDelegate(this, "on_FashionList_click", new EventData(this, null)));
		Viewer.ShowDressInfoView.onClick.Add(new EventDelegate(this, "on_ShowDressInfoView_click", new EventData(this, null)));
		Viewer.FashionInfoCloseBtn.onClick.Add(new EventDelegate(this, "on_FashionInfoCloseBtn_click", new EventData(this, null)));
		Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_StrengthBtn_click", new EventData(this, null)));
		Viewer.DisChargeBtn.onClick.Add(new EventDelegate(this, "on_DisChargeBtn_click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "Php_18_10");
		EventCenter.instance().asyn_add(this, "Php_18_11");
		initView();
	}

	public void Destroy() {
		EventCenter.instance().remove(this, "Php_18_10");
		EventCenter.instance().remove(this, "Php_18_11");
		// Frees the "FashionDress" texture group that both LoadTexture calls in showFashion load
		// into.
		SceneConfig.instance().ReleaseTexture("FashionDress");
	}

	public void setComeInType(int type) {
		comeInType = type;
	}

	public void setFashionListBackData(FashionData fashionData) {
		backData = fashionData;
	}

	private List<FashionData> getFashionList() {
		return FashionDao.getFashionDataByGoodsList(_root.BagDataInc.getFashion());
	}

	//显示当前穿着的时装
	public void initView() {
		Viewer.FightScore.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = _root.UserInfo["copper"].Value;
		Viewer.Gold.text = _root.UserInfo["gold"].Value;
		// Reset first so a fashion taken off is not kept; if several report equipped, the last one
		// in the list wins.
		m_FashionData = null;
		foreach (FashionData fashionData in getFashionList()) {
			if (fashionData.IsEquiping()) {
				m_FashionData = fashionData;
			}
		}
		showFashion();
	}

	private void showFashion() {
		bool dressed = m_FashionData != null;
		// The widgets come in two sets: undressed shows the placeholder icon, the add button and
		// the hero portrait; dressed shows the take-off, strengthen and change buttons and the
		// full-body picture.
		Viewer.UnDressIcon.gameObject.SetActive(!dressed);
		Viewer.DisChargeBtn.gameObject.SetActive(dressed);
		Viewer.StrengthBtn.gameObject.SetActive(dressed);
		Viewer.ChageFashionDressBtn.gameObject.SetActive(dressed);
		Viewer.AddFashionDressBtn.gameObject.SetActive(!dressed);
		Viewer.FashionDressPic_Big.gameObject.SetActive(dressed);
		Viewer.RoleHeroPic.gameObject.SetActive(!dressed);
		// The panel labels and Attr_Panel are left as they were, but the info panel cannot open
		// while nothing is worn (see on_ShowDressInfoView_click).
		if (!dressed) {
			Viewer.FashionDressName.text = string.Empty;
			Viewer.FashionLevel.text = string.Empty;
			Viewer.RoleHeroPic.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicBySelf(_root.heroService.RoleHeroInfo, _root), "FashionDress");
			setAttrs(Viewer.Attr, new string[0]);
			return;
		}
		int level = m_FashionData.getStrengthLevel();
		string[] attrs = m_FashionData.getHasGrowAttr();
		// When the fashion carries no grown attributes, they are computed from its base
		// attributes, its growth and its strength level.
		if (attrs == null) {
			attrs = FashionDao.getGrowAttrByLevel(m_FashionData.getAttr(), m_FashionData.getGrowAttr(), level);
		}
		// The chained assignment fills the screen label and the info-panel label with one value.
		Viewer.FashionDressName.text = Viewer.FashionDressName_Panel.text = m_FashionData.getFashionName();
		Viewer.FashionLevel.text = Viewer.FashionLevel_Panel.text = "+" + level;
		Viewer.Fashionintro.text = m_FashionData.getBoundAttr();
		Viewer.FashionDressPic_Small.spriteName = m_FashionData.getSmallIcon();
		Viewer.FashionDressPic_Big.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + m_FashionData.getWholeBodyPic(), "FashionDress");
		setAttrs(Viewer.Attr, attrs);
		setAttrs(Viewer.Attr_Panel, attrs);
	}

	/// <summary>
	/// Labels past the end of attrs, or whose entry is null, are cleared. For example, 4 labels and
	/// 2 attrs leave labels 2 and 3 empty; attrs beyond the label count are ignored.
	/// </summary>
	private void setAttrs(UILabel[] labels, string[] attrs) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].text = i < attrs.Length && attrs[i] != null ? attrs[i] : string.Empty;
		}
	}

	//穿上时装返回
	public void Php_18_10(EventData e) {
		refreshHero((e.Data as JSONNode)["content"]);
		// With no backData, only the hero and bag data are refreshed and the screen is not
		// redrawn.
		if (backData != null) {
			backData.setIsEquinping(true);
			m_FashionData = backData;
			showFashion();
		}
		// The fashion list is closed in both cases.
		_root.MVCManagerInc.del_control("C_FashionList");
	}

	//脱下时装返回
	public void Php_18_11(EventData e) {
		refreshHero((e.Data as JSONNode)["content"]);
		// Rebuilds from the bag data that refreshHero has just updated.
		initView();
	}

	/// <summary>
	/// Order of updates: the first hero of herolist gives the lead hero's dress data, then the hero
	/// list is updated, then the bag items.
	/// </summary>
	private void refreshHero(JSONNode msg) {
		_root.heroService.RoleHeroInfo.setDressdata(msg["herolist"][0]);
		_root.heroService.updateHeroList(msg);
		_root.BagDataInc.analyseArrayDatas(msg["itemlist"].AsArray, false);
	}

	#region////////////////on_XXX_click
	public void on_CloseBtn_click(EventData e) {
		// A comeInType of 1 (from setComeInType) goes back to the squad screen. Any other value
		// loads the Home config entry, and that entry's control list decides whether this screen
		// is deleted.
		if (comeInType == 1) {
			_root.MVCManagerInc.add_control("C_Squad", new C_Squad());
			_root.MVCManagerInc.del_control("C_FashionDress");
		} else {
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		}
	}

	public void on_FashionHouseBtn_click(EventData e) {
		_root.MVCManagerInc.add_control("C_FashionDressHouse", new C_FashionDressHouse());
	}

	public void on_FashionList_click(EventData e) {
		_root.MVCManagerInc.add_control("C_FashionList", new C_FashionList());
	}

	public void on_ShowDressInfoView_click(EventData e) {
		// The info panel opens only while a fashion is worn.
		Viewer.DressInfoView.gameObject.SetActive(m_FashionData != null);
	}

	public void on_FashionInfoCloseBtn_click(EventData e) {
		Viewer.DressInfoView.gameObject.SetActive(false);
	}

	//强化当前穿着的时装, 强化界面返回时重建本界面
	public void on_StrengthBtn_click(EventData e) {
		// add_control builds the strength control, so its model exists only after that call;
		// setStrengthInfo must follow it, and this screen is deleted last.
		List<FashionData> list = getFashionList();
		C_FashionStrength control = new C_FashionStrength();
		_root.MVCManagerInc.add_control("C_FashionStrength", control);
		control.Modeler.setStrengthInfo(ref list);
		_root.MVCManagerInc.del_control("C_FashionDress");
	}

	public void on_DisChargeBtn_click(EventData e) {
		// The request body is code 18-11 with the lead hero's id and the worn item's id; its
		// answer arrives as Php_18_11. The button is visible only while a fashion is worn, so
		// m_FashionData is set here.
		JSONNode android = new JSONClass();
		android["code"] = "18-11";
		android["data"]["user_hero_id"] = _root.heroService.RoleHeroInfo.getBackId();
		android["data"]["user_item_id"] = m_FashionData.getNew_item_id();
		_root.NetProxyInc.send_to_socket_php(android, true);
	}
	#endregion
}
