/*
 * Build creates and links the model, loads the V_Treasure view, links it to the model and then
 * calls Modeler.init; Destroy lets the model clean up first.
 */
using UnityEngine;

public class C_Treasure : ControlBase
{
	public V_Treasure Viewer;
	public M_Treasure Modeler;

	public override void Build()
	{
		name = "Treasure";
		BuildModel(typeof(M_Treasure));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Treasure)) as M_Treasure;
		Modeler.Controler = this;

		BuildView("V_Treasure");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Treasure)) as V_Treasure;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
