/*
 * Runs the fashion strengthen screen. Choose one of two setStrengthInfo overloads: the list
 * overload picks the worn item, and the single-item overload takes the item from the equip page.
 * Either overload then calls initView, which shows current and next-level attributes, costs and
 * remaining essence. The strengthen button sends 13-14. Its reply refreshes the hero, bag and
 * purse caches, stores the new level and the precomputed next-level attributes on the item, then
 * calls the same overload again to redraw. isEquipComein is set only by the single-item overload
 * and decides both the redraw path and where the return button leads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_FashionStrength : ModelBase {
    public C_FashionStrength Controler;
    public V_FashionStrength Viewer;
    
    //记录当前时装属性,强化完毕后返回时装列表选中当前时装时使用
    private FashionData m_FashionData;
    
    //武将时装列表缓存数据
    private List<FashionData> m_FashionListData;
    
    //剩余精华数
    private int remainEssence;
    //需要消耗的精华数
    private int needEssence;
    //需要消耗的金币数
    private int needCopper;
    
    //强化等级
    private int m_StrengthLevel;
    
    /// <summary>
    /// Computed in initView for level + 1 and saved on the item after a strengthen, so the next
    /// draw shows them as current values.
    /// </summary>
    private string[] GrowAttrs;    //强化之后的属性
    
    //是否由穿戴页面进入
    private bool isEquipComein;
    
    public void init() {
        Viewer.ReturnBtn.onClick.Add( new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
        Viewer.StrengthBtn.onClick.Add( new EventDelegate(this, "on_StrengthBtn_click", new EventData(this, null)));
        EventCenter.instance().asyn_add(this, "Php_13_14");
    }
    
    public void Destroy() {
    	EventCenter.instance().remove(this, "Php_13_14");
    	SceneConfig.instance().ReleaseTexture("FashionDress");
    }
   
    
    
    /*
     * 设置强化信息
     * tempData：时装列表数据，用来进行强化之后返回时装列表时设置选中状态
     */
    public void setStrengthInfo(ref List<FashionData> tempData) {
    	// The list reference is kept so the 13-14 reply can call this overload again.
    	m_FashionListData = tempData;
    	// If several entries report worn, the last one wins; if none does, m_FashionData keeps its
    	// previous value.
    	foreach (FashionData fashionData in m_FashionListData) {
    		if (fashionData.IsEquiping()) {
    			m_FashionData = fashionData;
    		}
    	}
    	initView();
    }
    
    //从穿戴页面进入时
    public void setStrengthInfo(ref FashionData tempData) {
    	// A null argument leaves the mode and item unchanged and only redraws.
    	if (tempData != null) {
    		isEquipComein = true;
    		m_FashionData = tempData;
    	}
    	initView();
    }
    
    //根据当前时装信息进行界面初始化
    private void initView() {
    	Viewer.FightScore.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = _root.UserInfo["copper"].Value;
		Viewer.Gold.text = _root.UserInfo["gold"].Value;
		Viewer.FashionPic.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + m_FashionData.getWholeBodyPic(), "FashionDress");
		Viewer.FashionName.text = m_FashionData.getFashionName();
    	int level = m_FashionData.getStrengthLevel();
    	// The label shows one above the stored level, e.g. stored level 0 displays "+1".
    	Viewer.FashionLevel.text = "+" + (level + 1).ToString();
    	string attr = m_FashionData.getAttr();
    	string growAttr = m_FashionData.getGrowAttr();
    	string[] curAttrs;	//当前属性数组
    	// After a strengthen, the array saved by Php_13_14 is used. Otherwise the attributes are
    	// computed from the base and growth strings at the current level.
    	if (m_FashionData.getHasGrowAttr() != null) {
    		curAttrs = m_FashionData.getHasGrowAttr();
    	} else {
    		curAttrs = FashionDao.getGrowAttrByLevel(attr, growAttr, level);
    	}
    	GrowAttrs = FashionDao.getGrowAttrByLevel(attr, growAttr, level + 1);//强化之后属性情形数组
    	// The loop runs over curAttrs.Length, so GrowAttrs and both label arrays need at least
    	// that many entries.
    	for (int i = 0; i < curAttrs.Length; i++) {
    		Viewer.Attrs_Currnet[i].text = curAttrs[i];
    		Viewer.Attrs_After[i].text = GrowAttrs[i];
    	}
    	//当前消耗
    	needCopper = Convert.ToInt32(m_FashionData.getCostCopper());
    	needEssence = Convert.ToInt32(m_FashionData.getCostEssence());
    	Viewer.CurrentCostCopper.text = m_FashionData.getCostCopper();
    	Viewer.CurrentCostEssence.text = m_FashionData.getCostEssence();
    	int essenceId = Convert.ToInt32(m_FashionData.getEssenceId());
    	List<Goods> goods = _root.BagDataInc.getGoodsByItemId(essenceId);
    	// Only the first stack returned for the essence id is read; with no stack, or a zero
    	// count, the label shows "0".
    	if (goods.Count != 0 && goods[0].getCount() != 0) {
    		remainEssence = goods[0].getCount();
    		Viewer.RemainEssence.text = goods[0].getCount().ToString();
    	} else {
    		Viewer.RemainEssence.text = "0";
    	}
    }
    
    //强化武将时装请求返回
    public void Php_13_14(EventData e) {
    	JSONNode msg = (e.Data as JSONNode) ["content"];
    	JSONNode hero = msg["herolist"][0];
    	_root.heroService.RoleHeroInfo.setDressdata(hero);
    	// The new level is read from slot 2 of the first dressdata entry of the first returned
    	// hero.
    	m_StrengthLevel = hero["dressdata"][0][2].AsInt;
    	Debug.Log(m_StrengthLevel);
    	m_FashionData.setStrengthLevel(m_StrengthLevel);
    	_root.heroService.updateHeroList(msg);
    	_root.BagDataInc.analyseArrayDatas(msg["itemlist"].AsArray, false);
    	_root.RefreshPurse(msg["purse"]);
    	// GrowAttrs was computed for level + 1 before the request, so after a one-step strengthen
    	// it matches the new level.
    	m_FashionData.setHasGrowAttr(GrowAttrs);	//记录强化之后的属性值
    	// Passing the fields by ref hands the overload the same item or list, and the screen
    	// redraws in the mode it was opened in.
    	if (isEquipComein) {	//从穿戴页面进入
    		setStrengthInfo(ref m_FashionData);
    	} else {
    		setStrengthInfo(ref m_FashionListData);//强化后选中该时装传入该时装列表而不是人物武将详情页面
    	}
    }
    
    //发送时装强化请求：13-14
    private void send_to_Php_13_14() {
    	JSONNode android = new JSONClass();
		android ["code"] = "13-14";
		android["data"]["user_item_id"] = m_FashionData.getNew_item_id();
		_root.NetProxyInc.send_to_socket_php (android, true);
    }
    
    #region////////////////on_XXX_click
    public void on_ReturnBtn_click() {
    	// Coming from the equip page reopens the equip bag and people info controls. Otherwise the
    	// fashion dress control is reopened and its view rebuilt; either way this control is
    	// deleted afterwards.
    	if (isEquipComein) {
    		_root.MVCManagerInc.add_control ("C_EquipBag", new C_EquipBag ());
    		_root.MVCManagerInc.add_control ("C_PeopleInfo", new C_PeopleInfo ());
    	} else {
   			C_FashionDress control = new C_FashionDress();
       		_root.MVCManagerInc.add_control ("C_FashionDress", control);
    		// Requires the FashionDress object to exist once its control is added, or
    		// GameObject.Find returns null.
    		GameObject.Find ("FashionDress").GetComponent<M_FashionDress> ().initView ();		
    	}
    	_root.MVCManagerInc.del_control("C_FashionStrength");
    }
    
    public void on_StrengthBtn_click() {
    	send_to_Php_13_14();
    }
    #endregion
}
