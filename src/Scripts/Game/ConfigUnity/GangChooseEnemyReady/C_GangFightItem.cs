/*
 * Fills one ranking row from a JSON entry. The rank is i + 1, added before it is turned into a
 * string, so index 0 shows "1". Nickname and damage are copied as they are, and a type of "1" or
 * "2" maps to localized text, while any other type shows as empty.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangFightItem : ModelBase
{

	public V_GangFightItem Viewer;
	public C_GangFightItem Controller;
	
	public M_GangFightItem()
	{
		
	}
	
	public void init(JSONNode _json,int i)
	{
		Viewer.Rank.text=i+1+"";
		Viewer.Name.text=_json["nickname"];
		Viewer.HitValue.text=_json["damage"];
		Viewer.PlayerState.text=role_state(_json["type"]);
	}
	
	public void Destroy()
	{
	}
	
	
	public string role_state( string _str)
	{
		if  (_str=="1")
		{
			return _root.getLanguageByCode(10580);
		} 
		else if (_str=="2")
		{
			return _root.getLanguageByCode(10581);
		}
		else
		{
			return "";
		}
	}
	
	
}
