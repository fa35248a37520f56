/*
 * Wires one V_GuildCopyFightSort entry around a view object the caller already made. The model
 * goes under the given parent and the links are set before init runs; Destroy lets the model clean
 * up first.
 */
using UnityEngine;

public class C_GuildCopyFightSort : ControlBase {
	
	public M_GuildCopyFightSort Modeler;
	public V_GuildCopyFightSort Viewer;
	
	public void Build (GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyFightSort";
		BuildModel(typeof(M_GuildCopyFightSort));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent<M_GuildCopyFightSort>();
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent<V_GuildCopyFightSort>();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
