/*
 * Fills one exchange entry with its cost, remaining count and a reward icon, and passes a press of
 * its button to the C_MysticalPeople controller with the entry's index. init must run before
 * clicks can arrive, and setInfo stores the index that the click sends.
 */
using UnityEngine;
using SimpleJSON;

public class M_MysticalPeopleItem : ModelBase {

    public C_MysticalPeopleItem Controler;
    public V_MysticalPeopleItem Viewer;

	private int index;
	private string heroId;

    public void init() {
        // EventDelegate binds by method name string, so change_on_click must keep this exact name.
        Viewer.ChangeBtn.onClick.Add(new EventDelegate(this, "change_on_click"));
    }

	public void setInfo(JSONNode jsonData, int index) {
		this.index = index;
		Viewer.NeedCost.text = jsonData ["needcost"];
		refreshButton(jsonData["max"]);
		Transform info = Instantiate(Viewer.Item) as Transform;
		info.parent = Viewer.transform;
		info.localScale = Vector3.one;
		info.localPosition = new Vector3(-150f, 8f, 0);
		C_CommonIcon _controler = new C_CommonIcon();
		_controler.Build(info.gameObject, transform);
		_controler.Modeler.setRewardInfo(jsonData["rewards"]);
	}

	private void change_on_click() {
		_root.MVCManagerInc.send ("C_MysticalPeople", "on_click_change", index);
	}

	// 刷新兑换按钮
	public void refreshButton(string max) {
		// Only the exact string "0" greys out and disables the button; any other value leaves it
		// clickable.
		if (max == "0") {
			Viewer.Gray.ChangeGrey();
			Viewer.ChangeBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		Viewer.Max.text = _root.getLanguageByCode (10344) +max;
	}

	private void icon_on_click() {
		Hero _data = _root.heroService.LoadSampleById(heroId);
		C_HeroInfo HeroWindow = new C_HeroInfo();
		_root.MVCManagerInc.add_control("C_HeroInfo", HeroWindow);
		HeroWindow.Modeler.SetInfo(_data, 3);
	}

}
