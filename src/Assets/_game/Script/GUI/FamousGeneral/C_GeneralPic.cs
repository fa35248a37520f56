/*
 * Attaches a new picture model, parented under the given transform, to an existing view object.
 */
using UnityEngine;

public class C_GeneralPic : ControlBase {
	public V_GeneralPic Viewer;
	public M_GeneralPic Modeler;
	
	public void Build(GameObject _viewer,Transform _parent){
		name = "GeneralPic";
		GameObject model = BuildModel(typeof(M_GeneralPic));
		model.transform.parent = _parent;

		Modeler = ModelerGameObj.GetComponent (typeof(M_GeneralPic)) as M_GeneralPic;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_GeneralPic)) as V_GeneralPic;
		Modeler.Viewer = Viewer;

		// Init comes last so the model already holds its controller and viewer.
		Modeler.init ();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
