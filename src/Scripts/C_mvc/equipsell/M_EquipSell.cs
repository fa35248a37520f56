/*
 * Runs the sell screen for the bag type in BagParam.bagType: it lists sellable goods, tracks the
 * ids the player checks, shows their total price and sends a "13-3" request. The "Php_13_3" reply
 * updates the bag and purse, shows the earned amount and rebuilds the list. Item rows report check
 * changes through onSelectChange. Rows are pooled in itemList and reused on each rebuild; unused
 * rows are hidden. Destroy removes the event listener and releases both lists.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_EquipSell : ModelBase
{
    public V_GoodsSell Viewer;
    public C_EquipSell Controler;

    /// <summary>
    /// A pool of row controls that only grows; SellBagInit reuses rows by index and hides the
    /// surplus.
    /// </summary>
    private List<C_GoodSelectItem> itemList;
    private List<int> selectIds;
    /// <summary>
    /// Recomputed by refrashSellNums and read by the reply handler for its tip text.
    /// </summary>
    private int sellPrice;
    private bool isCheckedAll;
    private SellEquipByStar sortSellEquip;

    public void init()
    {
        // The lists are created only when absent, so a repeated init keeps the existing pool.
        if (null == itemList)
        {
            itemList = new List<C_GoodSelectItem>();
            selectIds = new List<int>();
            sellPrice = 0;
        }
        EventCenter.instance().asyn_add(this, "Php_13_3");
        Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, null)));
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_Return_Click", new EventData(this, null)));
        Viewer.StarSortBtn.onClick.Add(new EventDelegate(this, "on_StarSort_Click", new EventData(this, null)));
        Viewer.SelectAllBtn.onClick.Add(new EventDelegate(this, "on_SelectAllBtn_Click", new EventData(this, null)));
        Viewer.InvertSelectBtn.onClick.Add(new EventDelegate(this, "on_InvertSelectBtn_Click", new EventData(this, null)));

        SellBagInit(BagParam.bagType);
    }

    /// <summary>
    /// Destroys the popup created by on_StarSort_Click.
    /// </summary>
    public void onSellEquipByStarClose()
    {
        GameObject.Destroy(sortSellEquip.gameObject);
        sortSellEquip = null;
    }
    public void onSellEquipByStarConfirm(bool[] boos)
    {
        // Every pooled row gets the star flags, hidden ones included.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].Modeler.setValueByStar(boos);
        }
    }

    private void Php_13_3(EventData _v)
    {

        int cc = (_v.Data as JSONNode)["code"].AsInt;
        // A reply with a nonzero code changes nothing.
        if (cc == 0)
        {
            JSONNode ave = (_v.Data as JSONNode)["content"];
            _root.BagDataInc.analyseArrayDatas(ave["itemlist"] as JSONArray, false);
            _root.RefreshPurse(ave["purse"]);
            // The tip must come before SellBagInit, because refrashSellNums resets sellPrice to 0
            // from the cleared selection.
            SceneConfig.instance().show_systemTips(string.Format("{0}{1}{2}", _root.getLanguageByCode(10144), sellPrice, _root.getLanguageByCode(10014)));
            SellBagInit(BagParam.bagType);
        }
    }

    private void on_Sell_Click(EventData e)
    {
        int num = selectIds.Count;
        if (num == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10646));
            return;
        }
        // Builds {"code":"13-3","data":{"user_item_ids":[...]}} with the ids as strings. The
        // selection is cleared right away, but sellPrice keeps its value for the reply tip.
        JSONNode GoodsIds = new JSONClass();
        GoodsIds["code"] = "13-3";
        GoodsIds["data"] = new JSONClass();
        JSONArray Goodsii = new JSONArray();
        for (int i = 0; i < num; i++)
        {
            Goodsii[i] = selectIds[i] + string.Empty;
        }
        selectIds.Clear();
        GoodsIds["data"]["user_item_ids"] = Goodsii;
        _root.NetProxyInc.send_to_socket_php(GoodsIds, true);
    }
    private void on_Return_Click(EventData e)
    {
        // Prop and Treasure types return to the general bag, all other types to the equipment bag.
        if (BagParam.bagType == HTYPEConst.Prop || BagParam.bagType == HTYPEConst.Treasure)
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
        }
        else
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
        }
    }

    private void on_StarSort_Click(EventData e)
    {
        Transform trans = Instantiate(Viewer.SellByStar) as Transform;
        trans.parent = SceneConfig.instance().NGUIRoot;
        trans.localScale = new Vector3(1, 1, 1);
        trans.localPosition = new Vector3(1, 1, 1);
        sortSellEquip = trans.GetComponent<SellEquipByStar>();
        sortSellEquip.init(_root);
    }
    /// <summary>
    /// 回收界面的出售栏的初始化设定
    /// </summary>
    /// <param name="_type"></param>
    private void SellBagInit(int _type)
    {
        // The source list depends on the type; equipComBine is an EquipBagItemType value checked
        // against the same bag-type parameter.
        List<Goods> equips;
        if (_type == HTYPEConst.Prop)
        {
            equips = _root.BagDataInc.getSellProps();
        }
        else if (_type == HTYPEConst.Treasure)
        {
            equips = _root.BagDataInc.getSellTreasures();
        }
        else if (_type == EquipBagItemType.equipComBine)
        {
            equips = _root.BagDataInc.getEquipPiece();
        }
        else
        {
            equips = _root.BagDataInc.getSellGoods(_type);
        }
        equips = HeroUtil.goodsListSort(equips, 1, true);

        int num = equips.Count;
        int countNum = itemList.Count;
        C_GoodSelectItem mm;
		Transform item;
        Transform parent = Viewer.ScrollGrid.transform;
        // With 5 goods and 8 pooled rows, rows 0 to 4 are reused and rows 5 to 7 are hidden; with
        // 10 goods, 2 new rows are made from SpSellItem for combine pieces and props, or from
        // SellItem otherwise.
        for(int i = 0; i< num; i++){
			if (i < countNum) {
				mm = itemList [i];
			} else {
				if (_type == EquipBagItemType.equipComBine || _type == HTYPEConst.Prop) {
					item = (Instantiate(Viewer.SpSellItem) as Transform);
				} else {
					item = (Instantiate(Viewer.SellItem) as Transform);
				}
                item.parent = parent;
                item.gameObject.name = i.ToString();
				item.localPosition = new Vector3(0, 0, 0);
				item.localScale = new Vector3 (1, 1, 1);
                mm = new C_GoodSelectItem();
                mm.Build(item.gameObject, transform);
				itemList.Add (mm);
			} 
			// Each row is refilled and set unchecked on every rebuild.
			mm.Modeler.setInfo (equips[i], i, 2);
			mm.Modeler.setValue (false);
		}
		Viewer.ScrollGrid.repositionNow = true;
		refrashSellNums ();
        if (_type == HTYPEConst.Weapon)
        {
            Viewer.StarSortBtn.gameObject.SetActive(true);
        }
        else
        {
            Viewer.StarSortBtn.gameObject.SetActive(false);
        }
        for (int i = num; i < countNum; i++) {
			mm = itemList [i];
			mm.setViewActive (false);
		}
		Viewer.Scroll.ResetPosition();
	}
	/// <summary>
	/// The price is the sum over selected ids of count × (sell copper + strength coppers); count 2
	/// with 100 and 50 adds 300.
	/// </summary>
	private void refrashSellNums() {
		sellPrice = 0;
		Viewer.SellNum.text = selectIds.Count.ToString();
		Goods mm;
		foreach (int i in selectIds) {
			mm = _root.BagDataInc.getGoodsById(i);
			sellPrice += mm.getCount () * (mm.getSellcoppper() + mm.getStrengthcoppers());
		}
		Viewer.SellMoney.text = sellPrice.ToString();
	}

	public void onSelectChange(int _id ,bool boo){
		if (boo) {
			selectIds.Add (_id);
		} else {
			selectIds.Remove(_id);
		}
		refrashSellNums ();
	}

	public void Destroy(){
		EventCenter.instance().remove(this,"Php_13_3");
		cleanControls();
	}

	/// <summary>
	/// Leaves both lists null, so init must run again before the screen is reused.
	/// </summary>
	private void cleanControls(){
		itemList.Clear ();
		itemList = null;
		selectIds.Clear ();
		selectIds = null;
	}
	/// <summary>
	/// Flips a stored flag rather than reading row states, then sets every pooled row's check to
	/// it, hidden rows included.
	/// </summary>
	private void on_SelectAllBtn_Click()
	{
		isCheckedAll = !isCheckedAll;
		foreach(C_GoodSelectItem tt in itemList){
			tt.Viewer.Check.value = isCheckedAll;
		}
	}
	private void on_InvertSelectBtn_Click()
	{
		foreach(C_GoodSelectItem tt in itemList){
			tt.Viewer.Check.value = !tt.Viewer.Check.value;
		}
	}
	public void showSelectBtn(){
		Viewer.SelectAllBtn.gameObject.SetActive(true);
		Viewer.InvertSelectBtn.gameObject.SetActive(true);
        }


}
