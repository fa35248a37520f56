/*
 * On Awake, the view component turns its serialized Map array into a name-keyed dictionary; a
 * duplicate or null name makes Dictionary.Add throw. ViewObj is one named entry holding its object
 * and event trigger.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ViewBase : MonoBehaviour {
	public ViewObj[] Map;
	public Dictionary<string, ViewObj> HashMap;
	
	virtual public void Awake(){
		initHashMap();
	}
	
	private void initHashMap() {
		HashMap = new Dictionary<string,ViewObj>();
		
		for (int n=0; n < Map.Length; n++) {
			HashMap.Add(Map[n].Name, Map[n]);	
		}
	}
}

[Serializable]
public class ViewObj {
	public string Name;
	public GameObject GameObj;
	public MVCEventTrigger EventTrigger;
}
