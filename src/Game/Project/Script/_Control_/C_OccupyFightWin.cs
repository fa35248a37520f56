/*
 * Builds the occupy-fight-win model, loads its view and links model, view and controller before
 * init. Destroy calls the model's Destroy ahead of the base teardown.
 */
using UnityEngine;

public class C_OccupyFightWin : ControlBase
{
	public V_OccupyFightWin Viewer;
	public M_OccupyFightWin Modeler;
	
	public override void Build()
	{
		name = "OccupyFightWin";
		BuildModel(typeof(M_OccupyFightWin));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_OccupyFightWin)) as M_OccupyFightWin);
		Modeler.Controler = this;
		BuildView("V_OccupyFightWin");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_OccupyFightWin)) as V_OccupyFightWin);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
