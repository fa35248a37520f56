/*
 * Shows one server area in the login list. setInfo writes the area name and adds the role count
 * when the area has roles, so "S1" with 2 roles becomes "S1 （2）". It also picks the tag sprites by
 * status. Clicking the item sends its index to setLastLogin on C_Login.
 */
using UnityEngine;
using SimpleJSON;

public class LoginAreaItem : MonoBehaviour
{
	MainCore _root = null;
	int index;

	public MVCEventTrigger BgBtn;
	public UILabel AreaName;
	public UISprite AreaTag;
	public UISprite AreaBg;
	public GameObject RoleTag;

	public LoginAreaItem()
	{
			_root = SceneConfig.instance()._root;
	}
	
	public void setInfo(JSONNode areaData, int _index)
	{
		index = _index;

		int role_num = areaData["userlist"].Count;
		string area_name = areaData["name"].Value;
		if (role_num > 0) {
			area_name = area_name + " （" + role_num.ToString() + "）";
		}
		AreaName.text = area_name;

		string tag = (string)areaData["status"];
		if (tag == "new") {
			AreaTag.spriteName = "n1";
			AreaBg.spriteName = "btn_013a";
			AreaName.effectColor = new Color(0, 0.3764706f, 0.03529412f);
		}
		else if (tag == "hot") {
			AreaTag.spriteName = "n2";
		}
		else if (tag == "full") {
			AreaTag.spriteName = "n3";
		}
		else if (tag == "hidden") {
			// A hidden status hides the whole item, while an unknown status hides only the tag.
			this.gameObject.SetActive(false);
		}
		else
		{
			AreaTag.gameObject.SetActive(false);
		}
		BgBtn.onClick.Add (new EventDelegate (this, "on_AreaBt_click",new EventData(this)));
	}

	public void on_AreaBt_click(EventData e)
	{
		_root.MVCManagerInc.send ("C_Login", "setLastLogin", index);
	}
}
