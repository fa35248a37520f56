/*
 * Shows a guild dungeon fight. init keeps the whole server reply, counts the rounds in the first
 * entry of minireporter.allround and wires the battle-info button. Battle builds a card controller
 * over the view from that reply. The button opens a fight report from the minireporter part and
 * registers it with the MVC manager.
 */
using UnityEngine;

public class M_GuildCopyFight : ModelBase
{

	public V_GuildCopyFight Viewer;
	public C_GuildCopyFight Controler;

    private SimpleJSON.JSONNode Info;

    private int RoundNum=0;  //此副本战斗总回合数

    public void init(SimpleJSON.JSONNode _json)
    {
        Viewer.BattleInfoBtn.onClick.Add(new EventDelegate(this, "on_BattleInfo_click", new EventData(this, null)));

        Info = _json;

        SimpleJSON.JSONArray BattleList = Info["content"]["minireporter"]["allround"][0].AsArray;
        RoundNum = BattleList.Count;


	}

    public void Battle()
    {
        

        InitCard();
    }

    public void InitCard()
    {
        C_GuildCard controller = new C_GuildCard();
        controller.Build(Viewer.gameObject.transform,Info);
    }


    public void on_BattleInfo_click(EventData e)
    {
        SimpleJSON.JSONNode data = new SimpleJSON.JSONClass();
        data = Info["content"]["minireporter"];

        C_GuildFightReport controller = new C_GuildFightReport();
        controller.Build(Viewer.transform, data);
        _root.MVCManagerInc.add_control("C_GuildFightReport",controller);
    }
	
	public void Destroy()
	{

	}

    
    private void show_result_panel()
    {
       	
    }
}
