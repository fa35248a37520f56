/*
 * Builds and connects the limit-wheel model and view: the model gets a link back to this
 * controller and to the view, and init runs once both links are set.
 */
using UnityEngine;

public class C_LimitWheel : ControlBase
{
	public V_LimitWheel Viewer;
	public M_LimitWheel Modeler;
	
	public override void Build()
	{
		name = "LimitWheel";
		BuildModel(typeof(M_LimitWheel));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitWheel)) as M_LimitWheel;
		Modeler.Controler = this;
		BuildView("V_LimitWheel");
		Viewer = ViewerGameObj.GetComponent(typeof(V_LimitWheel)) as V_LimitWheel;
		// The view is handed to the model before init, so init runs with both links in place.
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
