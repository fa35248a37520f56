/*
 * Creates and links the PK prepare model and view, then starts the model, and Destroy releases the
 * model before the base cleanup.
 */
using UnityEngine;

public class C_PKPrepare : ControlBase
{
	public V_PKPrepare Viewer;
	public M_PKPrepare Modeler;
	
	override public void Build()
	{
		name = "PKPrepare";
		BuildModel(typeof(M_PKPrepare));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKPrepare)) as M_PKPrepare;
		Modeler.Controler = this;
		
		BuildView("V_PKPrepare");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKPrepare)) as V_PKPrepare;
		Modeler.Viewer = Viewer;
		
		// This runs last, once Controler and Viewer are both assigned.
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
