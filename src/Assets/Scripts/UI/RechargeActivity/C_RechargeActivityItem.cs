/*
 * Wraps an already instantiated item view: builds the item model under _parent, takes
 * V_RechargeActivityItem from the given GameObject instead of loading a view, links model and
 * view, then runs the model's init.
 */
using UnityEngine;

public class C_RechargeActivityItem : ControlBase {
	//view
	public V_RechargeActivityItem Viewer = null;
	
	public M_RechargeActivityItem Modeler = null;
	//---------------------build-----------------
	public void Build(GameObject _viewer,Transform _parent){
		name = "RechargeActivityItem";
		
		GameObject go_model = BuildModel(typeof(M_RechargeActivityItem));
		go_model.transform.parent = _parent;
		
		Modeler = (M_RechargeActivityItem)ModelerGameObj.GetComponent(typeof(M_RechargeActivityItem));
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		
		Viewer = (V_RechargeActivityItem)ViewerGameObj.GetComponent(typeof(V_RechargeActivityItem));
		
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
