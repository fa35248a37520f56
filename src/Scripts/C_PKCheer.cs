/*
 * Builds the PK bet model and view and links them both ways. It then runs init, which wires
 * buttons and the 34-1 listener, so Viewer must be assigned first.
 */
using UnityEngine;

public class C_PKCheer : ControlBase
{
	public V_PKCheer Viewer;
	public M_PKCheer Modeler;
	
	override public void Build()
	{
		name = "PKCheer";
		BuildModel(typeof(M_PKCheer));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKCheer)) as M_PKCheer;
		Modeler.Controler = this;
		
		BuildView("V_PKCheer");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKCheer)) as V_PKCheer;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
