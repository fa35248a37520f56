/*
 * Creates the reward mailbox model and the V_RewardCenter view, links them and starts the model;
 * Destroy removes the model's server events before the base teardown.
 */
using UnityEngine;

public class C_RewardCenter : ControlBase
{
	public V_RewardCenter Viewer;
	public M_RewardCenter Modeler;
	
	public override void Build()
	{
		name = "RewardCenter";

		BuildModel(typeof(M_RewardCenter));
		Modeler = ModelerGameObj.GetComponent (typeof(M_RewardCenter)) as M_RewardCenter;
		Modeler.Controler = this;
		
		BuildView("V_RewardCenter");
		Viewer = ViewerGameObj.GetComponent (typeof(V_RewardCenter)) as V_RewardCenter;
		Modeler.Viewer = Viewer;
		Modeler.init();
		
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
