/*
 * Builds the guide. It creates the model, loads the V_Guide view, links model, view and
 * controller, then runs init; Destroy lets the model unsubscribe first.
 */
using UnityEngine;

public class C_Guide : ControlBase {

	public V_Guide Viewer;
	public M_Guide Modeler;
	
	public override void Build ()
	{
		this.name = "Guide";
		BuildModel(typeof(M_Guide));
		Modeler = ModelerGameObj.GetComponent (typeof(M_Guide)) as M_Guide;
		Modeler.Controler = this;
		BuildView ("V_Guide");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Guide)) as V_Guide;
		Modeler.Viewer = Viewer;

		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
