/*
 * Shows a reward's name, count, icon and border from bag data; init must run before setInfo
 * because it sets _root.
 */
using SimpleJSON;
using UnityEngine;

public class SearchTreasureRewardItem : MonoBehaviour
{
	public UILabel Name;
	public UILabel Count;
	public UISprite Icon;
	public UISprite IconBorder;

	public MainCore _root;

	public void init()
	{
		_root = SceneConfig.instance()._root;
	}

	public void setInfo(string _id, string _count)
	{
		JSONNode _itemInfo = _root.BagDataInc.getItemInfoById(_id);
		// For an unknown id no widget is changed, not even Count.
		if(_itemInfo != null)
		{
			int color = _itemInfo["color"].AsInt;
			int stars = _itemInfo["stars"].AsInt;
			string itemName = ColorBgUtil.getNameColorBgIndex(color) + _itemInfo["name"].Value;
			string iconName = _itemInfo["icon1"].Value;
			string borderName = ColorBgUtil.getBgColor1ByIndex(color);
			Name.text = itemName;
			Count.text = _count;
			Icon.spriteName = iconName;
			IconBorder.spriteName = borderName;
		}
	}

	public void destroy()
	{
		// Removes the whole row object immediately rather than at the end of the frame.
		DestroyImmediate(this.gameObject);
	}
}
