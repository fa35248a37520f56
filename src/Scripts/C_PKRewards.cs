/*
 * Creates and links the PK rewards model and view, then starts the model, and Destroy releases the
 * model before the base cleanup.
 */
using UnityEngine;

public class C_PKRewards : ControlBase
{
	public V_PKRewards Viewer;
	public M_PKRewards Modeler;
	
	override public void Build()
	{
		name = "PKRewards";
		BuildModel(typeof(M_PKRewards));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKRewards)) as M_PKRewards;
		Modeler.Controler = this;
		
		BuildView("V_PKRewards");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKRewards)) as V_PKRewards;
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
