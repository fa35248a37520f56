/*
 * Builds the recharge model at once, but its "V_Recharge" view only when ShowView is called.
 * Modeler.init therefore runs before any Viewer exists, and event listeners are added only after
 * the view is linked. Destroy lets the model clean up before the base teardown.
 */
using UnityEngine;

public class C_Recharge : ControlBase {
	
	public V_Recharge Viewer;
	public M_Recharge Modeler;
	
	public override void Build()
	{
		name = "Recharge";
		
		//	建立 "Recharge" 模型
		BuildModel(typeof(M_Recharge));
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_Recharge)) as M_Recharge;
		Modeler.Controler = this;
		
		Modeler.init();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}

	public void ShowView()
	{
		//	建立 "Recharge" 视角
		BuildView("V_Recharge");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Recharge)) as V_Recharge; 
		Modeler.Viewer = Viewer;
		Modeler.addEventListener();
	}
}
