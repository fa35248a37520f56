/*
 * Edits the six-slot hero lineup. initData places a drag item in each slot whose UserInfo site
 * entry is nonzero and names the item by that id. Closing compares each slot's current occupant
 * with the stored site and sends request 18-9 only if a slot changed. The reply updates site,
 * shows a result tip and removes the C_LineUp control; closing removes the control directly when
 * nothing changed.
 */
using UnityEngine;
using SimpleJSON;

public class M_LineUp : ModelBase
{
	public V_LineUp Viewer;
	public C_LineUp Controler;
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate (this, "on_Close_click",new EventData(this,"Close")));

		EventCenter.instance().asyn_add (this,"Php_18_9");

		initData ();
	}

	private void Php_18_9(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0) {
			JSONNode data = (_v.Data as JSONNode) ["content"];
			_root.UserInfo ["site"] = data ["userinfo"] ["site"];
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10266));
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10267));
		}
		
		_root.MVCManagerInc.del_control("C_LineUp");
	}
	
	private void on_Close_click(EventData e)
	{
		JSONArray lineup = new JSONArray ();
		JSONArray oldsite = _root.UserInfo ["site"].AsArray;

		bool changeonline = false;
		for (int i = 0; i < 6; i++) 
		{
			// A slot's hero item is its second child, so more than one child means the slot is
			// occupied; empty slots are sent as "0".
			if (Viewer.HeroLineupObj[i].childCount > 1) {
				lineup [i] = Viewer.HeroLineupObj [i].GetChild (1).name;
			}
			else{
				lineup [i] = "0";
			}

			if (oldsite [i].ToString() != lineup [i].ToString()) {
				changeonline = true;
			}
		}

		if (changeonline) {
			JSONClass data = new JSONClass ();
			data ["code"] = "18-9";
			data ["data"] = new JSONClass ();
			data ["data"]["site"] = lineup;

			_root.NetProxyInc.send_to_socket_php (data, true);
		} else {
			_root.MVCManagerInc.del_control("C_LineUp");
		}
	}

	private void initData()
	{
		JSONArray lineup = _root.UserInfo ["site"].AsArray;
		Transform tempMc = null;
		LineupDrop lineupDrop;

		for (int i = 0; i < 6; i++) {
			// A zero id marks an empty slot.
			if (lineup [i].AsInt != 0) {
				tempMc = Instantiate (Viewer.LineupDragItem) as Transform;
				tempMc.parent = Viewer.HeroLineupObj [i];
				tempMc.gameObject.name = lineup [i];
				tempMc.localScale = Vector3.one;
				tempMc.localPosition = Vector3.zero;
				lineupDrop = tempMc.GetComponent<LineupDrop> ();
				lineupDrop.SetParentPanel (Viewer.DragParentPanel, _root);
				lineupDrop.initData (_root.heroService.getLineupHeroBySampleId (lineup [i]));
			}
		}
	}

	public void setCopyBg ()
	{
		Viewer.SquadBg.SetActive(false);
		Viewer.Bg.height = 670;
		
		Viewer.CopyBg.SetActive (true);
	}

	public void Destroy ()
	{
		EventCenter.instance().remove (this,"Php_18_9");

		// Releases the textures that LineupDrop loaded under the Lineup group.
		SceneConfig.instance ().ReleaseTexture("Lineup");

	}
}
