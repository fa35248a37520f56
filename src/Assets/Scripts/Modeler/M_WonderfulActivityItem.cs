/*
 * Runs one icon button in the activity list. init shows the icon and the red dot and marks the
 * entry at index 0 as selected. A click checks the player's level against openLevel and then asks
 * C_WonderfulActivity to show this activity. refreshButtonItem switches the selected look and
 * clickability for a given current id.
 */
using SimpleJSON;
using UnityEngine;

public class M_WonderfulActivityItem : ModelBase
{
	public C_WonderfulActivityItem Controler;
	public V_WonderfulActivityItem Viewer;
	string id;
	int index;
	string iconName;
	
	int openLevel;
	Color[] colors = new Color[2];
	
	public M_WonderfulActivityItem ()
	{
		
	}
	
	public void init (string _id, string _name, int index, string[] iconNames, string tip, int openLv)
	{
		this.openLevel = openLv;
		// The id is parsed as an index into iconNames, so id "3" uses iconNames[3]; a non-numeric
		// or out-of-range id throws.
		this.iconName = iconNames [int.Parse (_id)];
		this.id = _id;
		this.index = index;
		// Only "true" turns the red dot on; any other value leaves it as the prefab set it.
		if (tip == "true")
		{
			Viewer.RedDot.SetActive (true);
		}
		
		Viewer.Icon.spriteName = this.iconName;
		Viewer.Icon.MakePixelPerfect ();
		Viewer.IconBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this, null)));
		
		// The entry at index 0 starts out selected, because its own id matches.
		if (index == 0)
		{
			this.refreshButtonItem(_id);
		}
	}
	
	void on_click ()
	{
		var _userInfo = this._root.UserInfo;
		var level = _userInfo ["level"].AsInt;
		// Below openLevel, a tip built from language text 10561 and the required level is shown
		// instead of opening the activity.
		if (level < this.openLevel)
		{
			SceneConfig.instance().show_systemTips (string.Format (this._root.getLanguageByCode (10561), this.openLevel));
		}
		else
		{
			var _newJson = new JSONClass ();
			_newJson ["id"] = this.id;
			_newJson ["index"] = this.index.ToString ();
			this._root.MVCManagerInc.send ("C_WonderfulActivity", "showActivity", _newJson);
		}
	}
	
	/// <summary>
	/// The selected entry disables its collider so it can't be clicked again, and every other entry
	/// is re-enabled.
	/// </summary>
	public void refreshButtonItem (string _currentId)
	{
		if (_currentId == this.id)
		{
			var _collider = this.Viewer.IconBtn.transform.GetComponent<BoxCollider> ();
			_collider.enabled = false;
			this.Viewer.SelectedState.SetActive (true);
		}
		else
		{
			var _collider = this.Viewer.IconBtn.transform.GetComponent<BoxCollider> ();
			_collider.enabled = true;
			this.Viewer.SelectedState.SetActive (false);
		}
	}
}
