/*
 * Lists the heroes (markTag 1) or treasures that can be fed into a strengthening and lets the
 * player tick them. It shows how many are picked and the experience they add up to. init creates
 * the lists and wires both the return and the confirm button to one handler, so it must run before
 * initData. initData fills the grid and pre-ticks items whose back id is in the given list.
 * Toggles arrive through onSelectChange, and leaving hands selectIds back to M_HeroStrength or
 * M_TreasureStrength.
 */
using System.Collections.Generic;
using UnityEngine;

public class M_StrengthChoose : ModelBase {
	public V_StrengthChoose Viewer;
	public C_StrengthChoose Controler;

	private int markTag;//1武将2宝物
	private List<C_HeroSelectItem> itemList;
	private List<C_GoodSelectItem> treasureList;
	private int cost;//经验花费
	private List<string> selectIds;

	public void init () {
		selectIds = new List<string>();
		itemList = new List<C_HeroSelectItem>();
		treasureList = new List<C_GoodSelectItem>();
		Viewer.ReturnBtn.onClick.Add( new EventDelegate(this,"on_BackBtn_click", new UIWidgetContainer.EventData (this,null)));
		Viewer.ConfirmBtn.onClick.Add( new EventDelegate(this,"on_BackBtn_click", new UIWidgetContainer.EventData (this,null)));
		
	}

	/// <summary>
	/// Return and confirm behave the same way: both pass the current selectIds to the strengthen
	/// model chosen by markTag.
	/// </summary>
	void on_BackBtn_click()
	{
		if(markTag == 1){
			M_HeroStrength modeler = _root.MVCManagerInc.get_model("C_HeroStrength") as M_HeroStrength;
			modeler.onStrengthHeroChooseReturn(selectIds);
		}else{
			M_TreasureStrength modeler = _root.MVCManagerInc.get_model("C_TreasureStrength") as M_TreasureStrength;
			modeler.onStrengthGoodsChooseReturn(selectIds);
		}
	}

	public void initData(string _id, List<string> ids, int _markTag){
		markTag = _markTag;
		if(markTag == 1){
			Viewer.Title.text = _root.getLanguageByCode(10472);
			Viewer.Des1.text = _root.getLanguageByCode(10473);
			List<Hero> list = HeroUtil.sortFunction(_root.heroService.getStrengthAddedHeros(_id,false));
			// A null candidate list shows a tip and at once returns the current selection to the
			// strengthen screen.
			if(list != null)
			refrashHeroList(list, ids);
			else{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10474));
				on_BackBtn_click();
			}
		}else{
			Viewer.Title.text = _root.getLanguageByCode(10475);
			Viewer.Des1.text = _root.getLanguageByCode(10476);
			List<Goods> list = HeroUtil.goodsListSort(_root.BagDataInc.getStrengthAddedTreasure(_id,false),1);
			if(list != null)
			refrashTreasureList(list, ids);
			else{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10477));
				on_BackBtn_click();
			}
		}
	}
	
	private void refrashTreasureList(List<Goods> list, List<string> ids){
		int count = list.Count;
		
		//bag_type(always) = 11
		BagParam.bagType = 11;
		
		for(int i = 0; i < count ;i ++){
			Transform transform = GameObject.Instantiate(Viewer.GoodsItem) as Transform; 
			transform.parent = Viewer.Grid.transform;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			
			C_GoodSelectItem item = new C_GoodSelectItem();
			item.Build(transform.gameObject, base.transform);
			item.Modeler.setInfo(list[i], i, 3);
			// ids only sets each item's starting tick. selectIds changes only through
			// onSelectChange.
			item.Modeler.setValue(hasSelected(list[i].getBackId(),ids));
			treasureList.Add(item);
		}
		Viewer.Grid.repositionNow = true;
	}
	
	private void refrashHeroList(List<Hero> list, List<string> ids){
		int count = list.Count;
		for(int i = 0; i < count ;i ++){
			Transform transform = GameObject.Instantiate(Viewer.HeroItem) as Transform; 
			transform.parent = Viewer.Grid.transform;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			
			C_HeroSelectItem item = new C_HeroSelectItem();
			item.Build(transform.gameObject, base.transform);
			// markTag is 1 on this path, so heroes are set up with mode 2, while treasures use
			// mode 3.
			item.Modeler.setInfo(list[i], i, markTag + 1);
			item.Modeler.setValue(hasSelected(list[i].getBackId(),ids));
			itemList.Add(item);
		}
		Viewer.Grid.repositionNow = true;
	}

	/// <summary>
	/// Linear scan with string equality. An empty ids list gives false for every item.
	/// </summary>
	private bool hasSelected(string curId, List<string> ids){
		foreach(string id in ids){
			if(curId == id){
				return true;
			}
		}
		return false;
	}
	//----------刷新下方提示数值---
	private void refrashAddNums(){
		// The total is rebuilt from scratch on each change, and each pick adds its sell exp plus
		// its strength exp. A hero worth 100 + 20 and one worth 50 + 0 show 170. Treasure ids go
		// through int.Parse, so they must be numeric.
		cost = 0;
		foreach(string id in selectIds){
			if(markTag == 1){
				Hero hero = _root.heroService.loadDataByBackId(id);
				cost += hero.getSellexp() + hero.getStrengthexps();
			}else{
				Goods good = _root.BagDataInc.getGoodsById(int.Parse(id));
				cost += good.getSellexp() + good.getStrengthexps();
			}
		}
		Viewer.SelectNum.text = selectIds.Count.ToString();
		Viewer.GetExp.text = cost.ToString();
	}

	/// <summary>
	/// Add does not check for duplicates and Remove drops only the first match. Each tick must
	/// therefore be paired with one untick for the count and exp to stay right.
	/// </summary>
	public void onSelectChange(string heroid, bool boo){
		if(boo){
			selectIds.Add(heroid);
		}else{
			selectIds.Remove(heroid);
		}
		refrashAddNums();
	}

	public int getSelectNum(){
		return selectIds.Count;
	}
	
	public void Destroy()
	{
		
	}
}
