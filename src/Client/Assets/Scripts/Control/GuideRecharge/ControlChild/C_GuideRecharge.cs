/*
 * Builds the VIP recharge prompt. It creates the model, loads V_GuideRecharge, links model, view
 * and controller, and runs init last, which fills the VIP and gift display immediately.
 */
using UnityEngine;

public class C_GuideRecharge : ControlBase {

	
	public V_GuideRecharge Viewer;
	public M_GuideRecharge Modeler;
	
	public override void Build ()
	{
		this.name = "GuideRecharge";
		BuildModel(typeof(M_GuideRecharge));
		Modeler = ModelerGameObj.GetComponent (typeof(M_GuideRecharge)) as M_GuideRecharge;
		Modeler.Controler = this;
		BuildView ("V_GuideRecharge");
		Viewer = ViewerGameObj.GetComponent (typeof(V_GuideRecharge)) as V_GuideRecharge;
		Modeler.Viewer = Viewer;

		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
