/*
 * Builds the general-list screen: creates the model, loads the view named V_GeneralList, links it
 * to the model, then initialises the model with both in place.
 */
using UnityEngine;

public class C_GeneralList : ControlBase {
	public V_GeneralList Viewer;
	public M_GeneralList Modeler;
	
	public override void Build () {
		name = "GeneralList";
		BuildModel(typeof(M_GeneralList));
		Modeler = ModelerGameObj.GetComponent (typeof(M_GeneralList)) as M_GeneralList;
		Modeler.Controler = this;
		
		BuildView("V_GeneralList");
		Viewer = ViewerGameObj.GetComponent (typeof(V_GeneralList)) as V_GeneralList;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
