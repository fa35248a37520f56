/*
 * Asks the server for 38-16 type 1 on init and shows the eat button and chicken only when the
 * reply status is "true". Pressing the button sends 38-16 type 2. Each reply also refreshes the
 * purse through _root.RefreshPurse.
 */
using UnityEngine;
using SimpleJSON;

public class M_AddPhysical:ModelBase
{
	public C_AddPhysical Controler;
	public V_AddPhysical Viewer;
	
	//[Invoked when script is loaded]
	public void init()
	{
		EventCenter.instance().asyn_add(this,"Php_38_16");
		Viewer.EatingBtn.onClick.Add(new EventDelegate(this,"eating",new EventData(this)));
		
		sendMessage();
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_16");
	}
	
	private void sendMessage()
	{
		JSONNode json = new JSONClass();
		json["code"]="38-16";
		json["data"]["type"]="1";
		_root.NetProxyInc.send_to_socket_php(json,true);
	}
	
	private void Php_38_16(EventData e)
	{
		JSONNode json=new JSONClass();
		json=e.Data as JSONClass;
		string scode=json["content"]["status"];
		JSONNode obj = json["content"]["purse"];
		// The purse is refreshed before the status check, so it updates whatever the status is.
		_root.RefreshPurse(obj);
		// Only the exact string "true" shows them; any other or absent status hides both.
		if(scode=="true")
		{
			Viewer.EatingBtn.gameObject.SetActive(true);
			Viewer.Chicken.SetActive(true);
		}
		else
		{
			Viewer.EatingBtn.gameObject.SetActive(false);
			Viewer.Chicken.SetActive(false);
		}
	}
	
	private void eating()
	{
		JSONNode json = new JSONClass();
		json["code"]="38-16";
		json["data"]["type"]="2";
		_root.NetProxyInc.send_to_socket_php(json,true);
		// The tip is shown immediately, without waiting for any reply to the type 2 request.
		SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10043));
	}
}
