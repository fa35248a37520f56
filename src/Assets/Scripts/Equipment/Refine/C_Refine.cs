/*
 * Builds the refine screen by creating the M_Refine model and then the V_Refine view and linking
 * them both ways before init. Destroy tears down the model before the base.
 */
using UnityEngine;

public class C_Refine : ControlBase {
	public V_Refine Viewer;
	public M_Refine Modeler;
	public override void Build(){		
		name = "Refine";
		GameObject _model = BuildModel(typeof(M_Refine));
		Modeler = (M_Refine)ModelerGameObj.GetComponent(typeof(M_Refine)) as M_Refine;
		Modeler.Controler = this;
		GameObject _view = BuildView("V_Refine");
		Viewer = (V_Refine)ViewerGameObj.GetComponent(typeof(V_Refine)) as V_Refine;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
