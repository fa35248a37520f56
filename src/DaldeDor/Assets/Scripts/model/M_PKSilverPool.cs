/*
 * Shows how the silver prize pool of a PK championship is split. init wires the close button,
 * subscribes Php_34_1 to event "Php_34_1" and sends request "34-1"; Php_34_1 then fills the viewer
 * from the reply. Destroy undoes the subscription and releases textures loaded under the
 * "PKSilverPool" key. LoadHeadPicByHeroID looks up a head picture name in the local SQLite
 * database.
 */
using UnityEngine;
using SimpleJSON;

public class M_PKSilverPool : ModelBase
{
	//viewer
	public V_PKSilverPool Viewer;
	//controler
	public C_PKSilverPool Controler;
	
	
	//初始化
	public void init ()
	{	
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		
		EventCenter.instance().asyn_add(this, "Php_34_1");
		RequestPKInfo();
	}
	
	public void RequestPKInfo()
	{
		JSONNode getSend = new JSONClass ();
		getSend ["code"] = "34-1";
		getSend ["data"] = "";
		_root.NetProxyInc.send_to_socket_php(getSend,true);
	}

	public void on_CloseBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control ("C_PKSilverPool");
	}

	public void Destroy()
	{
		// Pairs with the asyn_add in init so the handler stops receiving replies.
		EventCenter.instance().remove(this,"Php_34_1");
		
		SceneConfig.instance().ReleaseTexture ("PKSilverPool");
	}

	public void Php_34_1(EventData e)
	{
		// Uses the previous championship's data unless the current one has status "end", in which
		// case the current data is shown.
		JSONNode pkInfo = (e.Data as JSONNode) ["content"]["prevchampionshipinfo"];
		JSONNode currentInfo = (e.Data as JSONNode) ["content"];
		
		string _currentStage = (string)currentInfo["championshipinfo"]["status"];
		
		if(_currentStage == "end")
			pkInfo = (e.Data as JSONNode) ["content"]["championshipinfo"];
		
		int Total = pkInfo ["totalcopper"].AsInt;
		
		Viewer.TotalCopper.text = Total.ToString();
		
		// Server values are divided by 100 here and again when the copper amounts are computed,
		// e.g. joinreward 2000 gives 20, and with totalcopper 500 the shown copper is 500*20/100 =
		// 100.
		float joinPercent = pkInfo["joinreward"].AsFloat/100;
		
		float championPercent = pkInfo["championreward"].AsFloat/100;
		
		float restPercent = pkInfo["renewreward"].AsFloat/100;
		
		Viewer.StopCopper.text = (Total * restPercent/100.0f).ToString();
		Viewer.StopPercent.text = restPercent.ToString();

		Viewer.OthersCopper.text = (Total * joinPercent/100.0f).ToString();
		Viewer.OthersPercent.text = joinPercent.ToString();
		
		Viewer.CurrentChampionCopper.text = (Total * championPercent/100.0f).ToString();
		Viewer.CurrentChampionPercent.text = championPercent.ToString();
		
		JSONNode championName = new JSONNode();
		JSONArray modelList = pkInfo["final32userlist"] as JSONArray;
		// The last entry whose user_id equals the first element of final01user wins; with no match
		// championName stays an empty node.
		for(int i = 0;i<modelList.Count;i++)
		{
			if(pkInfo["final01user"][0].AsInt == modelList[i]["user_id"].AsInt)
			{
				championName = modelList[i];
			}
		}
		string currentName = (string)championName;
		// No champion found: the name label is hidden and the stat texts are cleared.
		if(currentName == "null" || championName.Count == 0)
		{
			(Viewer.ChampionNameLevel.transform as Transform).active = false;
			Viewer.ContinueWinTimes.text = string.Empty;
			Viewer.NextDamageReduce.text = string.Empty;
		} else {
			Viewer.ContinueWinTimes.text = (string)pkInfo["winnums"];
			Viewer.NextDamageReduce.text = (string)pkInfo["attackdamage"] + "%";
			Viewer.ChampionNameLevel.text = (string)championName["userinfo"]["nickname"]+"\nlv."+(string)championName["userinfo"]["level"];
			
			// The texture is registered under "PKSilverPool" so Destroy can release it.
			Viewer.ChampionPic.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(championName["userinfo"]["hero_id"].AsInt),"PKSilverPool");
			Viewer.ChampionPic.MakePixelPerfect();
			Viewer.ChampionPic.transform.localScale = Vector3.one * 0.65f;
		}
	}

    public string LoadHeadPicByHeroID(int hero_id)
    {
		string HeroPic = string.Empty;
         string sqlString2 = "SELECT * FROM sg_hero WHERE id = " + hero_id;
         SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sqlString2);
         // The last row read sets the picture name; with no row, an empty string is returned.
         while (q.Step())
         {
			 HeroPic = q.GetString("quanjiangpic");
         }
         q.Release();
		return HeroPic;
    }
}
