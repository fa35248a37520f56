/*
 * Builds the contest screen: creates the M_Contest model and V_Contest view, links them, calls
 * init, and on Destroy tears down the model first.
 */
using UnityEngine;

public class C_Contest : ControlBase 
{
	public V_Contest Viewer;
	public M_Contest Modeler;
	
	public override void Build()
    {
		name = "Contest";
		BuildModel(typeof(M_Contest));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Contest)) as M_Contest;
		Modeler.Controler = this;

		BuildView("V_Contest");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Contest)) as V_Contest;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
    {
		Modeler.Destroy();
		base.Destroy();
	}
}
