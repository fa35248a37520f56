/*
 * Pairs a new model, parented under the given transform, with an existing view object and
 * initialises it once both are linked.
 */
using UnityEngine;

public class C_FavorLevelPlus : ControlBase {
	public V_FavorLevelPlus Viewer;
	public M_FavorLevelPlus Modeler;
	
	public void Build(GameObject _viewer,Transform _parent){
		name = "FavorLevelPlus";
		GameObject model = BuildModel(typeof(M_FavorLevelPlus));
		model.transform.parent = _parent;

		Modeler = ModelerGameObj.GetComponent (typeof(M_FavorLevelPlus)) as M_FavorLevelPlus;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_FavorLevelPlus)) as V_FavorLevelPlus;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy(){
		// The model is torn down before the base controller cleanup runs.
		Modeler.Destroy ();
		base.Destroy ();
	}
}
