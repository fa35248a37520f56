/*
 * Lists the replay buttons for one match's fights. SetNeededInfo stores the reply's fightlist, the
 * match and the players, and hides buttons that have no fight. SetClickTypePage stores where the
 * replay should return to. A click passes the chosen report to M_CrossServerList.seeFight.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 一场对决各局的录像. 47-8 的回答: {fightlist: [{reporter_id, attacker_user_id, defender_user_id, winner_user_id},...]}
/// </summary>
public class M_CrossServerRoundDetail : ModelBase
{
	public V_CrossServerRoundDetail Viewer;
	public C_CrossServerRoundDetail Controler;

	private JSONNode fightList;
	private JSONNode matchInfo;
	private JSONArray users;
	private int typeValue;
	private int page;

	public void init()
	{
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
		// Button i carries i as its data, and that value is used as the fightlist index.
		for (int i = 0; i < Viewer.seeFight.Length; i++)
			Viewer.seeFight[i].onClick.Add(new EventDelegate(this, "on_seeFight_click", new EventData(this, null, i)));
	}

	public void Destroy()
	{
	}

	public void SetNeededInfo(JSONNode content, JSONNode match, JSONArray _users)
	{
		fightList = content["fightlist"];
		matchInfo = match;
		users = _users;
		// Buttons past the fight count are hidden. For example, 5 buttons with 3 fights leave
		// buttons 3 and 4 hidden, so on_seeFight_click never indexes past the list.
		for (int i = 0; i < Viewer.seeFight.Length; i++)
			Viewer.seeFight[i].gameObject.SetActive(i < fightList.Count);
	}

	//{typevalue: 0 赛区 1 决赛, curClassIndex: 赛区页}
	public void SetClickTypePage(JSONNode param)
	{
		typeValue = param["typevalue"].AsInt;
		page = param["curClassIndex"].AsInt;
	}

	public void on_seeFight_click(EventData e)
	{
		JSONNode report = fightList[(int)e.Data];
		// The match id comes from the stored match's "id" field.
		M_CrossServerList.seeFight(_root, report, M_CrossServerList.findUser(users, report["attacker_user_id"]), M_CrossServerList.findUser(users, report["defender_user_id"]), matchInfo["id"], typeValue, page);
	}

	public void on_closeBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_CrossServerRoundDetail");
	}
}
