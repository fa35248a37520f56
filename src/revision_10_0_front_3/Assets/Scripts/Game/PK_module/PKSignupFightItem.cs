/*
 * Shows one fight from the signup-stage report list and opens its details. `setInfo` stores both
 * user ids, the championship id and race, and who won, then writes a coloured description. A click
 * packs these into a "34-7" node with a page-dependent type value. It passes the node to
 * `M_PKSignup.useRoot` on the `PKSignup` object.
 */
using UnityEngine;

using SimpleJSON;

public class PKSignupFightItem : MonoBehaviour 
{
	public UILabel FightDes;
	public MVCEventTrigger SeeFightDetail;

	private int attackerId;
	private int defenderId;
	private string fightType;
	private int championId;

	private int winner;

	/// <summary>
	/// Counts handler registrations so that calling `init` again on a reused row adds no second
	/// click handler.
	/// </summary>
	private int mark;

	JSONNode attackerInfo;
	JSONNode defenderInfo;

	public void init(JSONNode _info)
	{
		if(mark == 0)
		{
			SeeFightDetail.onClick.Add(new EventDelegate(this,"on_SeeFightDetail_click", new EventData(this, null)));
			mark ++;
		}
		setInfo (_info);
	}

	public void on_SeeFightDetail_click(EventData e)
	{
		JSONNode root=new JSONClass();
		
		root["code"]="34-7";
		
		root ["reporter_id"] = "0";
		
		root ["attackerinfo"] = attackerInfo;
		root ["defenderinfo"] = defenderInfo;
		root ["winner"].AsInt = winner;
		
		root ["data"] = new JSONClass ();
		root ["data"] ["championship_id"].AsInt = championId;
		root ["data"] ["race"] = fightType;
		root ["data"] ["attacker_user_id"].AsInt = attackerId;
		root ["data"] ["defender_user_id"].AsInt = defenderId;
		
		JSONNode repoType = new JSONClass ();

		// Report page 0 yields type value -1; any other page yields -2.
		int type = GameObject.Find ("PKSignup").GetComponent<M_PKSignup> ().getCurrentReportPage ();
		if(type == 0)
		{
			repoType ["typevalue"].AsInt = -1;
		}
		else
		{
			repoType ["typevalue"].AsInt = -2;
		}


		GameObject.Find ("PKSignup").GetComponent<M_PKSignup> ().useRoot (repoType, root);
	}

	public void setInfo(JSONNode _node)
	{
		championId = _node ["championship_id"].AsInt;
		fightType = _node ["race"];

		attackerId = _node ["attacker_user_id"].AsInt;
		defenderId = _node ["defender_user_id"].AsInt;

		int winnerId = _node ["winner_user_id"].AsInt;

		// Winner 0 means the attacker won. Any winner id unlike the attacker's gives 1, even when
		// the field is missing and reads as 0.
		if(attackerId == winnerId)
		{
			winner = 0;
		}
		else
		{
			winner = 1;
		}

		attackerInfo = _node ["attackerinfo"];
		defenderInfo = _node ["defenderinfo"];

		if(winner == 0)
		{
			// The bracketed hex codes are NGUI colour tags, cyan for names and red for the verb
			// text; the winner's name comes first.
			FightDes.text = "[00ffff]" + (string)attackerInfo["nickname"] + "[ff0000]" + SceneConfig.instance()._root.getLanguageByCode(10417) + "[00ffff]" + (string)defenderInfo["nickname"] + SceneConfig.instance()._root.getLanguageByCode(10418) + "  ";
		}
		else
		{
			FightDes.text = "[00ffff]" + (string)defenderInfo["nickname"] + "[ff0000]" + SceneConfig.instance()._root.getLanguageByCode(10419) + "[00ffff]" + (string)attackerInfo["nickname"] + "  ";
		}
	}
}
