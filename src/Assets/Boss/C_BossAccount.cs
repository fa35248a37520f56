/*
 * Builds the boss account screen in order: model object, link back to this controller,
 * V_BossAccount view, view handed to the model, then init, which needs Viewer set. Destroy runs
 * the model's cleanup before the base teardown.
 */
using UnityEngine;

public class C_BossAccount : ControlBase {

	public V_BossAccount Viewer;
	public M_BossAccount Modeler;
	public override void Build()
	{
		name = "BossAccount";
		
		BuildModel(typeof(M_BossAccount));
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_BossAccount)) as M_BossAccount;
		Modeler.Controler = this;
		
		BuildView("V_BossAccount");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_BossAccount)) as V_BossAccount;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
