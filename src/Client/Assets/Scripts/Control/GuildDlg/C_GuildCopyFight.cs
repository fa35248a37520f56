/*
 * Builds one guild copy fight entry from JSON. The model goes under the given parent and a
 * V_GuildCopyFight view is loaded and linked. init receives the JSON only once the view is
 * attached; Destroy cleans up the model first.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopyFight : ControlBase {
	
	public M_GuildCopyFight Modeler;
	public V_GuildCopyFight Viewer;
	
	public void Build (Transform _parent,JSONNode _json)
	{
		this.name = "C_GuildCopyFight";
		BuildModel(typeof(M_GuildCopyFight));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent<M_GuildCopyFight>();
		Modeler.Controler = this;
		ViewerGameObj = (GameObject)BuildView ("V_GuildCopyFight");
		Viewer = ViewerGameObj.GetComponent<V_GuildCopyFight>();
		Modeler.Viewer = Viewer;
		
		Modeler.init (_json);
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
