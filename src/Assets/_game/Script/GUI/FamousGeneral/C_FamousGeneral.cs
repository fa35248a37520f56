/*
 * Sets up the famous-general screen in two stages: Build creates and initialises the model alone,
 * and showview later attaches the view to it.
 */
using UnityEngine;

public class C_FamousGeneral : ControlBase {
	public V_FamousGeneral Viewer;
	public M_FamousGeneral Modeler;

	public override void Build () {
		name = "FamousGeneral";
		BuildModel(typeof(M_FamousGeneral));
		Modeler = ModelerGameObj.GetComponent (typeof(M_FamousGeneral)) as M_FamousGeneral;
		Modeler.Controler = this;
		Modeler.init ();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}

	public void showview()
	{
		// Build must run first so Modeler exists; listeners start only after the viewer is linked.
		BuildView("V_FamousGeneral");
		Viewer = ViewerGameObj.GetComponent (typeof(V_FamousGeneral)) as V_FamousGeneral;
		Modeler.Viewer = Viewer;
		Modeler.addEventListen ();
	}
}
