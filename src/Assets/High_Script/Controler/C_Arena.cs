/*
 * Builds the Arena model and V_Arena view, links them, and runs init once both links are set;
 * Destroy lets the model clean up before base teardown.
 */
using UnityEngine;

public class C_Arena:ControlBase
{
	public V_Arena Viewer;
	public M_Arena Modeler;
	
	public override void Build()
	{
		name = "Arena";
		BuildModel(typeof(M_Arena));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Arena)) as M_Arena;
		Modeler.Controler = this;
		BuildView("V_Arena");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Arena)) as V_Arena;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
