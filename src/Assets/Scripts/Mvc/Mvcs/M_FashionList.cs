/*
 * Lists the owned fashions: each one gets an item control cloned from a template under a grid.
 * When a fashion is already worn, every other item is flagged with it so that changing first takes
 * the worn one off. The wardrobe subclass reuses setList.
 */
using UnityEngine;
using System.Collections.Generic;

//时装列表(已拥有的时装, 可穿上/换下)
public class M_FashionList : ModelBase {
	public C_FashionList Controler;
	public V_FashionList Viewer;

	/// <summary>
	/// Filled by setList in the same order as its list; the index match in init relies on this and
	/// on the list starting empty.
	/// </summary>
	protected List<C_FashionListItem> itemList = new List<C_FashionListItem>();

	public virtual void init() {
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
		List<FashionData> list = FashionDao.getFashionDataByGoodsList(_root.BagDataInc.getFashion());
		FashionData dressed = null;
		foreach (FashionData fashionData in list) {
			if (fashionData.IsEquiping()) {
				dressed = fashionData;
			}
		}
		setList(list, Viewer.FashionListGrid, Viewer.FashionItem, Viewer.FashionListScrollView);
		//已穿着时装时, 换装要先脱下它
		if (dressed != null) {
			for (int i = 0; i < list.Count; i++) {
				if (list[i] != dressed) {
					// itemList[i] is the item built for list[i], so the worn fashion's own item is
					// skipped.
					itemList[i].Modeler.setIsDisCharge(true, dressed);
				}
			}
		}
	}

	/// <summary>
	/// Destroys the item controls this list built.
	/// </summary>
	public void Destroy() {
		foreach (C_FashionListItem item in itemList) {
			item.Destroy();
		}
		itemList.Clear();
	}

	//时装项列表, 衣橱也用
	protected void setList(List<FashionData> list, UIGrid grid, Transform itemT, UIScrollView scroll) {
		foreach (FashionData fashionData in list) {
			// Each clone is parented under the grid and reset to zero position and unit scale
			// before its item controller is built on it.
			Transform t = Object.Instantiate(itemT) as Transform;
			t.parent = grid.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			C_FashionListItem item = new C_FashionListItem();
			item.Build(t.gameObject, transform);
			item.Modeler.setItemInfo(fashionData);
			itemList.Add(item);
		}
		// The grid is laid out once all items are added, and then the scroll view is reset.
		grid.Reposition();
		scroll.ResetPosition();
	}

	public void on_ReturnBtn_click(EventData e) {
		_root.MVCManagerInc.del_control("C_FashionList");
	}
}
