/*
 * Sets up a model and view pair under this controller, and on teardown destroys the model before
 * the base controller.
 */
using UnityEngine;

public class C_MonthSign : ControlBase {

	public V_MonthSign Viewer;
	public M_MonthSign Modeler;
	// Use this for initialization
	public override void Build()
	{
		name = "MonthSign";
		
		BuildModel(typeof(M_MonthSign));
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_MonthSign)) as M_MonthSign;
		Modeler.Controler = this;
		
		BuildView("V_MonthSign");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_MonthSign)) as V_MonthSign;
		Modeler.Viewer = Viewer;
		// Called last, once Controler and Viewer are both set on the model.
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
