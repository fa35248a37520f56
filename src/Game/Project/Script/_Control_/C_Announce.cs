/*
 * Creates the announce model component, links it back to this controller, loads the V_Announce
 * view, gives that view to the model, then calls its init.
 */
using UnityEngine;

public class C_Announce : ControlBase
{
	public V_Announce Viewer;
	public M_Announce Modeler;

	public override void Build()
	{
		name = "Announce";
		BuildModel(typeof(M_Announce));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_Announce)) as M_Announce);
		Modeler.Controler = this;
		BuildView("V_Announce");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_Announce)) as V_Announce);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
