/*
 * Builds the occupy-fight-lost model, loads its view and links model, view and controller before
 * init. Destroy calls the model's Destroy first, then the base teardown.
 */
using UnityEngine;

public class C_OccupyFightLost : ControlBase
{
	public V_OccupyFightLost Viewer;
	public M_OccupyFightLost Modeler;
	
	public override void Build()
	{
		name = "OccupyFightLost";
		BuildModel(typeof(M_OccupyFightLost));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_OccupyFightLost)) as M_OccupyFightLost);
		Modeler.Controler = this;
		BuildView("V_OccupyFightLost");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_OccupyFightLost)) as V_OccupyFightLost);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
