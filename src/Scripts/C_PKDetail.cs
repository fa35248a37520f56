/*
 * Builds the PK detail model and view and links them both ways. init runs only after Viewer is
 * assigned. Destroy calls the model's Destroy before the base Destroy.
 */
using UnityEngine;

public class C_PKDetail : ControlBase
{
	public V_PKDetail Viewer;
	public M_PKDetail Modeler;
	
	override public void Build()
	{
		name = "PKDetail";
		BuildModel(typeof(M_PKDetail));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKDetail)) as M_PKDetail;
		Modeler.Controler = this;
		
		BuildView("V_PKDetail");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKDetail)) as V_PKDetail;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
