/*
 * Creates the cumulative login reward panel: model first, then view, then links them, then runs
 * the model's init, and tears the model down on Destroy.
 */
using UnityEngine;

public class C_TotalLoginReward:ControlBase
{
	public V_TotalLoginReward Viewer;
	public M_TotalLoginReward Modeler;

	public override void Build()
	{
		this.name = "TotalLoginReward";

		BuildModel(typeof(M_TotalLoginReward));
		Modeler = ModelerGameObj.GetComponent (typeof(M_TotalLoginReward)) as M_TotalLoginReward;
		Modeler.Controler = this;
		
		BuildView ("V_TotalLoginReward");
		Viewer = ViewerGameObj.GetComponent (typeof(V_TotalLoginReward)) as V_TotalLoginReward;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy ()
	{
		// The modeler's own cleanup runs before base.Destroy, while the model object still exists.
		Modeler.Destroy ();
		base.Destroy ();
	}
}
