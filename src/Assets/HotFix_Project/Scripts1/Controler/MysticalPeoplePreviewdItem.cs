/*
 * Shows one hero card in the preview list from bag item data and opens the hero info window when
 * its icon is tapped. init must run first because it sets _root, which setInfo uses.
 */
using UnityEngine;
using SimpleJSON;

public class MysticalPeoplePreviewdItem : MonoBehaviour {

	private MainCore _root;
	public UILabel Name;
	public UISprite Icon;
	public MVCEventTrigger IconBtn;

	private string _heroId;

	public void init() {
		_root = SceneConfig.instance()._root;
		//单击英雄卡,查看英雄卡详细信息
		IconBtn.onClick.Add (new EventDelegate (this, "icon_on_click"));
	}

	public void setInfo(string id) {
		JSONNode _jsonNode = _root.BagDataInc.getItemInfoById(id);
		string _name = string.Empty;
		string _icon = string.Empty;
		// An unknown id leaves name and icon empty and keeps any earlier hero id.
		if (_jsonNode != null) {
			_name = _jsonNode["name"].Value;
			_icon = _jsonNode["icon1"].Value;
			_heroId = _jsonNode["combine_id"].Value;
		}
		Name.text = _name;
		Icon.spriteName = _icon;
	}

	private void icon_on_click() {
		C_HeroInfo HeroWindow = new C_HeroInfo();
		_root.MVCManagerInc.add_control("C_HeroInfo", HeroWindow);
		Hero _data = _root.heroService.LoadSampleById(_heroId);
		HeroWindow.Modeler.SetInfo(_data, 3);
	}
}
