/*
 * Shows a newly unlocked feature and sends the player to it. setInfo must run before the button is
 * clicked, because it is the only place `id` is set. It fills the view from a JSON node and puts
 * the feature name in place of $X$ in language text 10350. The click removes C_NewSystem, opens
 * the Activity or Home screen, then asks SceneConfig to check the guide for that id.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class M_NewSystem : ModelBase
{
	public V_NewSystem Viewer;
	public C_NewSystem Controler;

	private SystemType id;

	public void init()
	{
		Viewer.GotoBtn.onClick.Add(new EventDelegate(this, "on_GotoBtn_Click", new EventData(this, null)));
	}

	public void setInfo(JSONNode info)
	{
		//开启引导的“功能id”
		id = (SystemType)info["id"].AsInt;
		string sysname = (string)info["name"];
		string msg = _root.getLanguageByCode (10350);
		msg = msg.Replace ("$X$", sysname);
		Viewer.TitleTips.text = msg;
		Viewer.Intro.text = (string)info ["intro"];
		Viewer.Icon.spriteName = info ["image"].Value;
		Viewer.Icon.MakePixelPerfect ();
	}

	public void on_GotoBtn_Click(EventData e)
	{
		_root.MVCManagerInc.del_control ("C_NewSystem");

		// These four feature types lead to the Activity screen; any other id, including unknown
		// ones, falls back to Home.
		switch (id) 
		{			
			case SystemType.Contest:
			case SystemType.ActivityCopy:
			case SystemType.RobTreasure:
			case SystemType.PracticeTower:
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
				break;
			default:
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
				break;
		}
		
		SceneConfig.instance().checkGuide(id);
	}

}
