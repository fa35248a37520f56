/*
 * Builds the refine selection screen. The M_RefineChoose model comes first, then the
 * V_RefineChoose view, and init runs only once both links are set. Destroy clears the model before
 * the base teardown.
 */
using UnityEngine;

public class C_RefineChoose : ControlBase {
	public V_RefineChoose Viewer;
	public M_RefineChoose Modeler;
	public override void Build(){		
		name = "RefineChoose";
		GameObject _model = BuildModel(typeof(M_RefineChoose));
		Modeler = (M_RefineChoose)ModelerGameObj.GetComponent(typeof(M_RefineChoose)) as M_RefineChoose;
		Modeler.Controler = this;
		GameObject _view = BuildView("V_RefineChoose");
		Viewer = (V_RefineChoose)ViewerGameObj.GetComponent(typeof(V_RefineChoose)) as V_RefineChoose;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
