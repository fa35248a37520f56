/*
 * Shows one item icon with its border and coloured name, looked up from bag data by id, and opens
 * an item tips window when the icon is clicked. init must run first, since it sets _root and hooks
 * the click.
 */
using SimpleJSON;
using UnityEngine;

public class SearchTreasureItemChild : MonoBehaviour
{
	public UISprite Icon;
	public MVCEventTrigger IconBtn;
	public UISprite IconBorder;
	public UILabel Name;

	private MainCore _root;
	private string id;
	/// <summary>
	/// This field hides the inherited Object.name within this class.
	/// </summary>
	private string name;
	private string intro;
	private int stars;
	private int color;
	private string icon;

	public void init()
	{
		IconBtn.onClick.Add(new EventDelegate(this, "icon_on_click", new EventData(this, null)));
		_root = SceneConfig.instance()._root;
	}

	public void setInfo(string id)
	{
		this.id = id;
		JSONNode _itemInfo = _root.BagDataInc.getItemInfoById(id);
		// An unknown id leaves the fields as they were, and those values are still pushed to the
		// widgets below.
		if(_itemInfo != null)
		{
			name = _itemInfo["name"].Value;
			intro = _itemInfo["intro"].Value;
			icon = _itemInfo["icon1"].Value;
			stars = _itemInfo["stars"].AsInt;
			color = _itemInfo["color"].AsInt;
		}

		Icon.spriteName = icon;
		IconBorder.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
		Name.text = ColorBgUtil.getNameColorBgIndex(color) + name;
	}

	private void icon_on_click()
	{
		JSONNode _tipsInfo = new JSONClass();
		C_PropItemTips tips = new C_PropItemTips();
		_root.MVCManagerInc.add_control("C_PropItemTips", tips);
		_tipsInfo["id"] = id;
		_tipsInfo["name"] = name;
		_tipsInfo["intro"] = intro;
		_tipsInfo["stars"] = stars.ToString();
		_tipsInfo["icon1"] = icon;
		tips.Modeler.setInfo(_tipsInfo);
	}
}
