/*
 * Result panel after a replayed cross-server fight. getFileContent reads the selected report from
 * the battle proxy's SelectPointData. Winner 0 counts as an attacker win, shown on the left, and
 * the losing side is dimmed. Confirm returns to the zone or finals screen based on the proxy's
 * click type. Replay hides this panel and restarts M_Battle with the same data.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 跨服战录像(47-9)结束的结算: 左为攻方, 败方变灰
/// </summary>
public class M_CrossServerFightResult : ModelBase
{
	public V_CrossServerFightResult Viewer;
	public C_CrossServerFightResult Controler;

	public void init()
	{
		Viewer.SureBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
		Viewer.replayBtn.onClick.Add(new EventDelegate(this, "on_click_Replay", new EventData(this, null)));
	}

	public void Destroy()
	{
	}

	private M_BattleProxy proxy()
	{
		return _root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy;
	}

	public void getFileContent(JSONNode data)
	{
		JSONNode root = proxy().SelectPointData;
		// Winner 0 means the attacker, shown on the left, won.
		bool leftWin = root["winner"].AsInt == 0;
		// The loser's two gold sprites are swapped and only the first is tinted;
		// (50,50,50,255)/255 gives RGB about 0.196 with full alpha.
		UISprite[] gold = leftWin ? Viewer.RightGold : Viewer.LeftGold;
		gold[0].spriteName = "leitai_0008_";
		gold[1].spriteName = "leitai_0008_";
		gold[0].color = new Color(50f, 50f, 50f, 255f) / 255f;
		(leftWin ? Viewer.rightPic : Viewer.leftPic).spriteName = "pk_0003_p7";
		(leftWin ? Viewer.rightText : Viewer.leftText).spriteName = "lost";
		Viewer.RightWin.gameObject.SetActive(!leftWin);
		Viewer.RightLose.gameObject.SetActive(leftWin);
		Viewer.LeftName.text = root["attackerinfo"]["nickname"];
		Viewer.RightName.text = root["defenderinfo"]["nickname"];
	}

	//回到看录像的地方: typevalue 偶数为赛区界面(回到原赛区页), 奇数为决赛界面
	public void on_click(EventData e)
	{
		SceneConfig.instance().PlayMainAudio();
		int page = proxy().SelectPointData["currentpage"].AsInt;
		// Even click types reopen the zone screen; setCurrentPage runs after the screen is added
		// so its model exists and shows the saved page.
		if (proxy().getClickType() % 2 == 0)
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFight"]);
			(_root.MVCManagerInc.get_model("C_CrossServerFight") as M_CrossServerFight).setCurrentPage(page);
		}
		else
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightOver"]);
		}
	}

	public void on_click_Replay(EventData e)
	{
		// Hides rather than destroys this panel; replay reuses the stored BattleData, so no new
		// request is sent.
		Controler.hide();
		(_root.MVCManagerInc.get_model("C_Battle") as M_Battle).replay();
	}
}
