/*
 * Result screen after a boss fight. getFileContent reads damage and prestige gain from the server
 * reply, shows both, and passes the rewards to a new RewardData. The confirm button restarts the
 * main audio and opens the BossFight screen from MVCConfig.
 */
using UnityEngine;

public class M_BossAccount : ModelBase
{
	public V_BossAccount Viewer;
	public C_BossAccount Controler;
	private int Damage;
	private int Prestige;
	public void init()
	{
		Viewer.Comfirm.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ConfirmBtnClick")));
	}
	
	public void getFileContent(SimpleJSON.JSONNode data)
	{
		SimpleJSON.JSONNode rewards = data["content"]["rewards"];
		SimpleJSON.JSONNode bossfight = data["content"]["userbossfight"];
		RewardData reward = new RewardData();
		reward.init(_root, rewards);
		Damage = data["content"]["damage"].AsInt;
		// Prestige is read from rewards.resource.increment.prestige, and damage from
		// content.damage.
		Prestige = rewards["resource"]["increment"]["prestige"].AsInt;
		Viewer.Damage.text = Damage + string.Empty;
		Viewer.Prestige.text = Prestige + string.Empty;
	}
	public void on_click(EventData e)
	{
		// Only the ConfirmBtnClick name, attached in init, triggers navigation.
		if(e.Name == "ConfirmBtnClick")
		{
			SceneConfig.instance().PlayMainAudio();
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["BossFight"]);
		}
	}
	public void Destroy()
	{
		
	}
}
