/*
 * Builds the turntable preview: it creates the model component, then the view, and hands the model
 * its controller and viewer references before initialising it.
 */
using UnityEngine;

public class C_TurntablePreview : ControlBase {
	public V_TurntablePreview Viewer;
	public M_TurntablePreview Modeler;
	
	
	public override void Build ()
	{
		name = "TurntablePreview";
		
		BuildModel (typeof(M_TurntablePreview));
		Modeler = ModelerGameObj.GetComponent (typeof(M_TurntablePreview)) as M_TurntablePreview;
		Modeler.Controler = this;
		
		BuildView ("V_TurntablePreview");
		Viewer = ViewerGameObj.GetComponent (typeof(V_TurntablePreview)) as V_TurntablePreview;
		Modeler.Viewer = Viewer;
		
		// init is called last, once the model holds both its controller and viewer references.
		Modeler.init();
	}
}
