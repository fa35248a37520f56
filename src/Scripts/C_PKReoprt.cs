/*
 * Creates and links the PK report model and view, then starts the model, and Destroy releases the
 * model before the base cleanup.
 */
using UnityEngine;

public class C_PKReoprt : ControlBase
{
	public V_PKReoprt Viewer;
	public M_PKReoprt Modeler;
	
	override public void Build()
	{
		name = "PKReoprt";
		BuildModel(typeof(M_PKReoprt));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKReoprt)) as M_PKReoprt;
		Modeler.Controler = this;
		
		BuildView("V_PKReoprt");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKReoprt)) as V_PKReoprt;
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
