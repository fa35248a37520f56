/*
 * Fills one journal row from JSON. It shows the content, the level, an icon chosen by gender, and
 * the creation time as a local date and time.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class M_JournalItem : ModelBase {

    public V_JournalItem Viewer;
    public C_JournalItem Controler;
    public double _time;
     
	public void init(JSONNode _data) {
		Viewer.des.text = (string)_data["content"];
		Viewer.level.text = "" + (string)_data["userinfo"]["level"];
		
		int gender = _data["userinfo"]["gender"].AsInt;
		Viewer.icon.spriteName =HeroUtil.getUserIconSpriteName(gender);
		
		// createtime is read as Unix seconds, counted from the 1970 UTC epoch and then converted
		// to local time.
		this._time = _data["createtime"].AsDouble;
		DateTime TimeLoc = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds(Math.Round(this._time * 1000 / 1000)).ToLocalTime();
		string hour=TimeLoc.Hour.ToString ();
		string minute=TimeLoc.Minute.ToString ();
		string second=TimeLoc.Second.ToString ();
		// Pads single-digit parts with a leading zero, so 9 becomes "09".
		if(int.Parse(hour)<10)
		{
			hour="0"+hour;
		}
		if(int.Parse(minute)<10)
		{
			minute="0"+minute;
		}
		
		if(int.Parse(second)<10)
		{
			second="0"+second;
		}
		// Year, month and day are followed by localized text codes instead of fixed separators.
		string thisTime = TimeLoc.Year.ToString() + this._root.getLanguageByCode(10252) + TimeLoc.Month.ToString() + this._root.getLanguageByCode(10253) + TimeLoc.Day.ToString() + this._root.getLanguageByCode(10254) + "  " + hour+ ":" +minute + ":" +second;
		Viewer.time.text = thisTime.ToString();
	}
}
