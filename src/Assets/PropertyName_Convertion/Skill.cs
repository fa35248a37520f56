/*
 * Wraps a skill's SimpleJSON record; setData must be called before getId or getName.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class Skill   {
		
		private JSONNode data;
			
	
		public Skill ()
	{
	}
	
		public String getId(){
			return data["id"];
		}
		
		public String getName(){
			return data["name"];
		}
		
		public void setData(JSONNode _data){
			this.data = _data;
		}
		
}
