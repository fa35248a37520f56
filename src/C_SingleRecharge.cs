/*
 * Builds the single-recharge activity screen; the final init call subscribes the model to the
 * 38-23 response and requests the activity list, whose rows are drawn into the assigned view.
 */
using UnityEngine;

public class C_SingleRecharge:ControlBase 
{
	
	public V_SingleRecharge Viewer;
	public M_SingleRecharge Modeler;

	public C_SingleRecharge() 
	{
	}
	
	public override void Build() 
	{
		name = "SingleRecharge";
		BuildModel(typeof(M_SingleRecharge));
		Modeler = ModelerGameObj.GetComponent(typeof(M_SingleRecharge)) as M_SingleRecharge;
		Modeler.Controler = this;
		BuildView("V_SingleRecharge");
		Viewer = ViewerGameObj.GetComponent(typeof(V_SingleRecharge)) as V_SingleRecharge;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
