/*
 * Shows the wardrobe: every fashion, drawn with M_FashionList's setList. Each item's strengthen
 * and equip buttons are hidden, so the list only displays. Closing deletes its own control.
 */
using UnityEngine;

//衣橱: 全部时装一览
public class M_FashionDressHouse : M_FashionList {
	public new C_FashionDressHouse Controler;
	public new V_FashionDressHouse Viewer;

	/// <summary>
	/// The base init is not called, so there is no return button binding and no discharge marking
	/// here.
	/// </summary>
	public override void init() {
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.FightScore.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = _root.UserInfo["copper"].Value;
		Viewer.Gold.text = _root.UserInfo["gold"].Value;
		setList(_root.BagDataInc.getAllFashionData(), Viewer.FashionGuid, Viewer.FashionItem, Viewer.FashionScrollView);
		foreach (C_FashionListItem item in itemList) {
			item.Viewer.StrengthBtn.gameObject.SetActive(false);
			item.Viewer.LoadEquipBtn.gameObject.SetActive(false);
		}
	}

	public void on_CloseBtn_click(EventData e) {
		_root.MVCManagerInc.del_control("C_FashionDressHouse");
	}
}
