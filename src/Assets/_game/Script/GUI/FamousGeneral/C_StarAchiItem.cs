/*
 * Pairs a new star-achievement item model, parented under the caller's transform, with a view
 * object the caller already owns.
 */
using UnityEngine;

public class C_StarAchiItem : ControlBase {
	public V_StarAchiItem Viewer;
	public M_StarAchiItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent){
		name = "StarAchiItem";
		GameObject model = BuildModel(typeof(M_StarAchiItem));
		model.transform.parent = _parent;

		Modeler = ModelerGameObj.GetComponent (typeof(M_StarAchiItem)) as M_StarAchiItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_StarAchiItem)) as V_StarAchiItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	/// <summary>
	/// Model cleanup runs first, then the base class tears down the controller.
	/// </summary>
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
