/*
 * Wires one growth-plan row. Build makes the model under the given parent and adopts the view
 * object the caller already created. It links model, view and controller, and calls init last
 * because init needs the view. Destroy lets the model clean up first.
 */
using UnityEngine;

public class C_GrowthProjectItem : ControlBase {
	
	public V_GrowthProjectItem Viewer ;
	public M_GrowthProjectItem Modeler ;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "GrowthProjectItem";
		GameObject _modelerObj = BuildModel(typeof(M_GrowthProjectItem));
		_modelerObj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_GrowthProjectItem)) as M_GrowthProjectItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GrowthProjectItem)) as V_GrowthProjectItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
