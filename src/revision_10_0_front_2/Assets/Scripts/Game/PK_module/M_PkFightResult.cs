/*
 * Drives the PK fight-result panel. `init` binds the confirm and replay buttons, subscribes to the
 * async "Php_34_1" event and sets the panel's sound. `Destroy` removes that subscription, so the
 * two calls must be paired. `getFileContent` greys out the losing side and fills both names.
 * Confirm sends request "34-1", and its reply, `Php_34_1`, opens a PK panel. That panel is chosen
 * from the championship status, the click type and the report data held by `M_BattleProxy`. Replay
 * hides this panel and asks the battle model to replay.
 */
using UnityEngine;

using SimpleJSON;

public class M_PkFightResult : ModelBase
{
	public V_PkFightResult Viewer;
	public C_PkFightResult Controler;
	/// <summary>
	/// Championship info node from the most recent 34-1 reply; only `Php_34_1` assigns it.
	/// </summary>
	private JSONNode pkInfo;

	public M_PkFightResult()
	{

	}

	public void init()
	{
		// The handler is bound by the string "on_click", so that method must keep this exact name;
		// the same holds for "on_click_Replay" below.
		Viewer.SureBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
		Viewer.replayBtn.onClick.Add(new EventDelegate(this, "on_click_Replay", new EventData(this, null)));
		// The subscribed name matches the `Php_34_1` handler, and `Destroy` removes the same name.
		EventCenter.instance().asyn_add(this, "Php_34_1");
		playMusicOrNot ();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_34_1");
	}

	public void on_click(EventData e)
	{
		SceneConfig.instance ().PlayMainAudio ();

		// The request carries only code "34-1" with empty data; the answer comes back through
		// `Php_34_1`.
		JSONNode root = new JSONClass ();
		root ["code"] = "34-1";
		root ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(root,true);
	}

	public void on_click_Replay()
	{
		// The panel is hidden before the replay starts.
		Controler.hide();
		
		M_Battle BattleInfo = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		BattleInfo.replay();
	}

	public void getFileContent(JSONNode data)
	{
		// For a "34-7" request the winner and both names come from this stored node rather than
		// from the reply's content.
		JSONNode root = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
		string requestCode = data ["requestcode"].Value;
		JSONNode content = data ["content"];
		JSONArray userList = content["battleuserlist"].AsArray;

		if(requestCode == "34-7")
		{
			// Winner 0 puts the right side in the lost state and winner 1 the left side; any other
			// value changes no sprites, but the names are still set.
			if(root["winner"].AsInt == 0)
			{
				Viewer.RightGold[0].spriteName = "leitai_0008_";
				Viewer.RightGold[1].spriteName = "leitai_0008_";
				// Dividing by 255 gives about (0.196, 0.196, 0.196, 1), an opaque dark grey; only
				// the first gold icon is tinted.
				Viewer.RightGold[0].color = new Color(50f,50f,50f,255f)/255f;

				Viewer.RightPic.spriteName = "pk_0003_p7";
				Viewer.RightText.spriteName = "lost";
			}
			else if(root["winner"].AsInt == 1)
			{
				Viewer.LeftGold[0].spriteName = "leitai_0008_";
				Viewer.LeftGold[1].spriteName = "leitai_0008_";
				Viewer.LeftGold[0].color = new Color(50f,50f,50f,255f)/255f;

				Viewer.LeftPic.spriteName = "pk_0003_p7";
				Viewer.LeftText.spriteName = "lost";
			}

			Viewer.LeftName.text = (string)root["attackerinfo"]["nickname"];
			Viewer.RightName.text = (string)root["defenderinfo"]["nickname"];
		}
		

		if(requestCode == "34-2")
		{
			// A true result marks the right side as the loser and false marks the left, the
			// reverse pairing of the "34-7" branch's winner 0.
			if(content["fightdata"]["result"].AsBool == true)
			{
				Viewer.RightGold[0].spriteName = "leitai_0008_";
				Viewer.RightGold[1].spriteName = "leitai_0008_";
				Viewer.RightGold[0].color = new Color(50f,50f,50f,255f)/255f;
				
				Viewer.RightPic.spriteName = "pk_0003_p7";
				Viewer.RightText.spriteName = "lost";
			}
			else
			{
				Viewer.LeftGold[0].spriteName = "leitai_0008_";
				Viewer.LeftGold[1].spriteName = "leitai_0008_";
				Viewer.LeftGold[0].color = new Color(50f,50f,50f,255f)/255f;
				
				Viewer.LeftPic.spriteName = "pk_0003_p7";
				Viewer.LeftText.spriteName = "lost";
			}


			// Entry 0 is shown on the left and entry 1 on the right, so the list needs at least
			// two users.
			Viewer.LeftName.text = (string)userList[0]["userinfo"]["nickname"];
			
			Viewer.RightName.text = (string)userList[1]["userinfo"]["nickname"];

		}
		
	}

	public void Php_34_1(EventData e)
	{
		JSONNode data = e.Data as JSONNode;
		pkInfo = data ["content"] ["championshipinfo"];
		string status = (string)pkInfo ["status"];
		int savedChampionId = pkInfo ["id"].AsInt;

		// The page numbers, report type and report's championship id all come from the battle
		// proxy's stored selection, not from the reply.
		JSONNode root = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
		
		int reportType = root ["reporttype"].AsInt;
		int currentPage = root ["currentpage"].AsInt;
		int detailPage = root ["detailpage"].AsInt;
		int reportId = root ["data"]["championship_id"].AsInt;
		int clickType = GameObject.Find("BattleProxy").GetComponent<M_BattleProxy>().getClickType();

		// It is created for every reply but only registered in click types 2 and 3.
		C_PKReoprt cPKReport = new C_PKReoprt ();

		// When the current championship differs from the one the report belongs to, the panel
		// depends on status alone. A status not listed opens nothing.
		if(savedChampionId != reportId)
		{
			switch(status) 
			{
				case "final02":
				case "final01":
				case "end":
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
					break;
				case "prepare":
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
					break;
				case "final32":
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKSignup"]);
					break;
				case "final04":
				case "final08":
				case "final16":
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
					break;
			}
		}
		else if(savedChampionId == reportId)
		{
			// Types -1 and -2 reuse the status mapping, and only -2 also switches the signup panel
			// to its report page. Type 0 opens the over panel and 1 the detail panel. Types 2 and
			// 3 open a panel and then the report list.
			switch(clickType)
			{
				case -2:
				case -1:
					switch(status) 
					{
					case "final02":
					case "final01":
					case "end":
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
						break;
					case "prepare":
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
						break;
					case "final32":
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKSignup"]);
						if(clickType == -2)
						{
								GameObject.Find("PKSignup").GetComponent<M_PKSignup>().setReportPageView();
						}
						break;
					case "final04":
					case "final08":
					case "final16":
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
						break;
					}
					break;
				case 0:
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
					break;
				case 1:
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
					// `PKDetail` is looked up by object name right after it is added, so the add
					// must come first.
					GameObject.Find("PKDetail").GetComponent<M_PKDetail>().setCurrentPage(currentPage);
					if(status == "final16" || status == "final08" || status == "final04")
					{
						GameObject.Find("PKDetail").GetComponent<M_PKDetail>().setMark(1);
					}
					break;
				case 2:
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
					_root.MVCManagerInc.add_control("C_PKReoprt", cPKReport);
					cPKReport.Modeler.setTypeValue(2);
					// A report type of 1 requests the player's own reports; any other value
					// requests all reports.
					if(reportType == 1)
					{
						cPKReport.Modeler.ownerReport();
					}
					else
					{
						cPKReport.Modeler.allReportRequest();
					}
					break;
				case 3:
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
					GameObject.Find("PKDetail").GetComponent<M_PKDetail>().setCurrentPage(detailPage);
					_root.MVCManagerInc.add_control("C_PKReoprt", cPKReport);
					cPKReport.Modeler.setTypeValue(3);
					if(reportType == 1)
					{
						cPKReport.Modeler.ownerReport();
					}
					else
					{
						cPKReport.Modeler.allReportRequest();
					}
					break;
			}
		}

	}

	/// <summary>
	/// Enables or disables the `UIPlaySound` on the view to match the music setting.
	/// </summary>
	private void playMusicOrNot()
	{
		bool isPlayMusic = SceneConfig.instance ().PlayMusic;
		if(isPlayMusic)
		{
			(Viewer.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
		}
		else
		{
			(Viewer.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
		}
	}

}
