/*
 * Fills one result-list row from a JSON entry: i as the rank, unchanged, plus nickname and damage.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangOverItem : ModelBase
{

	public V_GangOverItem Viewer;
	public C_GangOverItem Controller;
	
	public M_GangOverItem()
	{
		
	}
	
	public void init(JSONNode _json,int i)
	{
		Viewer.Rank.text=i+"";
		Viewer.Name.text = (string)_json["nickname"];
		Viewer.Damage.text = _json["damage"];
	}
	
	public void Destroy()
	{
	}
	
}
