/*
 * Holds the card panel's view and controller; init and Destroy are empty.
 */
using UnityEngine;

public class M_GuildCard : ModelBase
{

	public V_GuildCard Viewer;
	public C_GuildCard Controler;

	public void init(SimpleJSON.JSONNode _json)
	{
		
		
		
	}
	
	public void Destroy()
	{

	}
}
