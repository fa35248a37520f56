/*
 * Shows the welfare activity screen from a single 38-11 request. init registers the reply handler
 * and then sends the request, and Php_38_11 writes the period, title, introduction and reward text
 * into the view.
 */
using UnityEngine;
using SimpleJSON;

public class M_WelfareActivity : ModelBase
{
	//model
	public C_WelfareActivity Controler;
	public V_WelfareActivity Viewer;
	int currentType;

	public M_WelfareActivity ()
	{

	}

	public void init ()
	{
		EventCenter.instance().asyn_add (this, "Php_38_11");
		sendMessage ();
	}

	void sendMessage ()
	{
		var _code = new JSONClass ();
		_code ["code"] = "38-11";
		// The request carries no parameters.
		_code ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (_code, true);
	}

	public void Php_38_11 (EventData e)
	{
		JSONNode _json = new JSONClass ();
		_json = e.Data as JSONNode;
		var _startTime = _json ["content"] ["starttime"];
		var _endTime = _json ["content"] ["endtime"];
		// Both times are parsed as integers, formatted with time_to_string_e8, and inserted into
		// the two slots of language text 10622. A non-numeric time throws before any label is set.
		Viewer.ActivityTime.text = string.Format (_root.getLanguageByCode (10622), DateTimeUtil.time_to_string_e8 (int.Parse (_startTime)), DateTimeUtil.time_to_string_e8 (int.Parse (_endTime)));
		Viewer.Title.text = _json ["content"] ["title"];
		Viewer.Instroduction.text = _json ["content"] ["instrunction"];
		Viewer.Reward.text = _json ["content"] ["welfare"];
	}
}
