/*
 * Builds the PK result model and view and links them to each other. init comes last, once both
 * references are set. Destroy lets the model clean up first.
 */
using UnityEngine;

public class C_PKOver : ControlBase
{
	public V_PKOver Viewer;
	public M_PKOver Modeler;
	
	override public void Build()
	{
		name = "PKOver";
		BuildModel(typeof(M_PKOver));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKOver)) as M_PKOver;
		Modeler.Controler = this;
		
		BuildView("V_PKOver");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKOver)) as V_PKOver;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
