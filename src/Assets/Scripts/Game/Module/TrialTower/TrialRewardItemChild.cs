/*
 * Fills one reward cell with a star-tinted name, an icon and a count that is hidden when it is
 * exactly "1". init must run before setInfo.
 */
using UnityEngine;

public class TrialRewardItemChild : MonoBehaviour {
	public UILabel name;
	public UISprite icon;
	public UILabel num;
	public UISprite iconBorder;
	public MVCEventTrigger iconBtn;

	MainCore _root;
	int stars;

	public void init(){
		_root = SceneConfig.instance ()._root;
	}

	public void setInfo(string _name,string _num, string _icon,int _stars){
		stars = _stars;

		if (_num == "1") {
			num.text = string.Empty;
		} else {
			num.text = _num;
		}
		name.text = _root.getTextColorByStars (stars)+_name;
		icon.spriteName = _icon;
		// Ratings below 3 share props_2, while 3 and above use their own number, so 4 gives
		// props_4.
		iconBorder.spriteName = "props_"+(stars<3? 2:stars);
	}

	public void Destroy(){
		DestroyImmediate (this.gameObject);
	}
}
