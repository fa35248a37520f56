/*
 * Creates the PK signup model and V_PKSignup view, links them both ways, then calls init. Destroy
 * runs the model's Destroy and then base teardown.
 */
using UnityEngine;

public class C_PKSignup : ControlBase
{
	public V_PKSignup Viewer;
	public M_PKSignup Modeler;
	
	override public void Build()
	{
		name = "PKSignup";
		BuildModel(typeof(M_PKSignup));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKSignup)) as M_PKSignup;
		Modeler.Controler = this;
		
		BuildView("V_PKSignup");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKSignup)) as V_PKSignup;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
