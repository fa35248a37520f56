/*
 * Builds the grab-fight-lost model, loads its view and links model, view and controller before
 * init. Destroy calls the model's Destroy before the base teardown.
 */
using UnityEngine;

public class C_GrabFightLost : ControlBase
{
	public V_GrabFightLost Viewer;
	public M_GrabFightLost Modeler;
	
	public override void Build()
	{
		name = "GrabFightLost";
		BuildModel(typeof(M_GrabFightLost));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_GrabFightLost)) as M_GrabFightLost);
		Modeler.Controler = this;
		BuildView("V_GrabFightLost");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_GrabFightLost)) as V_GrabFightLost);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
