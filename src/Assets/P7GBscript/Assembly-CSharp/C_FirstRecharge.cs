/*
 * Creates the FirstRecharge model and view, links them to this controller and to each other, then
 * initialises the model; Destroy tears down the model before the base.
 */
using UnityEngine;

public class C_FirstRecharge : ControlBase
{
	public V_FirstRecharge Viewer;

	public M_FirstRecharge Modeler;

	public override void Build()
	{
		name = "FirstRecharge";
		BuildModel(typeof(M_FirstRecharge));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FirstRecharge)) as M_FirstRecharge;
		Modeler.Controler = this;
		BuildView("V_FirstRecharge");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FirstRecharge)) as V_FirstRecharge;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
