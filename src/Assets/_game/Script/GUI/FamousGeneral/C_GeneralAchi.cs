/*
 * Builds the general-achievement screen in one pass: the model is created, the named view is
 * loaded and linked to it, then the model is initialised.
 */
using UnityEngine;

public class C_GeneralAchi : ControlBase {
	public V_GeneralAchi Viewer;
	public M_GeneralAchi Modeler;
	
	public override void Build () {
		name = "GeneralAchi";
		BuildModel(typeof(M_GeneralAchi));
		Modeler = ModelerGameObj.GetComponent (typeof(M_GeneralAchi)) as M_GeneralAchi;
		Modeler.Controler = this;
		
		BuildView("V_GeneralAchi");
		Viewer = ViewerGameObj.GetComponent (typeof(V_GeneralAchi)) as V_GeneralAchi;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
