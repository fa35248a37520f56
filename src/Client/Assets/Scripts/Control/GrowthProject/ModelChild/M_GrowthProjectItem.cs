/*
 * Holds one growth-plan row. setInfo fills the labels, records whether the player's level reaches
 * the row's level, and sets the claim button. refreshButton later updates the button from the
 * candraw status. A click sends the row index back by name to the growth-plan controller.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class M_GrowthProjectItem : ModelBase {
	public C_GrowthProjectItem Controler;
	public V_GrowthProjectItem Viewer;
	private bool isReachLevel;
	
	public string _index;
	public bool _isBuy;
	
	
	public void init()
	{
		Viewer.Button.onClick.Add(new EventDelegate(this,"recieve_on_click"));
	}
	
	public void setInfo(string level,string count,string status,int index,string isBuy)
	{
		_index = index.ToString();
		Viewer.LevelText1.text = _root.getLanguageByCode(10199)+level;
		string text = _root.getLanguageByCode(11025).Replace("$x1$",level+"");
		text = text.Replace("$x2$",count+"");
		Viewer.LevelText2.text = text;
		Viewer.Count.text = count;
		
		JSONNode userInfo = _root.UserInfo;
		int current_level = userInfo["level"].AsInt;
		// Row level 20 with the player at level 25 gives true, which refreshButton needs before it
		// enables the button.
		isReachLevel = current_level >= int.Parse(level)?true:false;
		
		if(isBuy == "true")
		{
			_isBuy = true;
			if(status == "false")
			{
				refreshButton(status);
			}
		}
		else{
			refreshButton(status);
		}
	}
	
	private void recieve_on_click()
	{
		_root.MVCManagerInc.send("C_GrowthProject","RecieveReward",_index);
	}
	
	public void refreshButton(string status)
	{
		
		// If bought and not claimable, the button is greyed and disabled, with a new caption only
		// when the level is reached. If bought and claimable, it is enabled only when the level is
		// reached. Any other case is greyed and disabled.
		if(status == "false"&&_isBuy)
		{
			Viewer.Gray.ChangeGrey();
			Viewer.Button.transform.GetComponent<BoxCollider>().enabled = false;
			if(isReachLevel)
			{
				Viewer.ButtonText.text = _root.getLanguageByCode(10202);
			}
		}
		else if(status == "true" && _isBuy){
			if(isReachLevel)
			{
				Viewer.Gray.ResetColor();
				Viewer.Button.transform.GetComponent<BoxCollider>().enabled = true;
				Viewer.ButtonText.text = _root.getLanguageByCode(10290);
			}
		}
		else{
			Viewer.Gray.ChangeGrey();
			Viewer.Button.transform.GetComponent<BoxCollider>().enabled = false;
			Viewer.ButtonText.text = _root.getLanguageByCode(10290);
		}
	}
	
	public void Destroy()
	{
	}
	
}
