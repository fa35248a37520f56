/*
 * Creates the equipment-change screen's model and view, links them both ways, and on teardown
 * destroys the model before the base cleanup.
 */
using UnityEngine;

public class C_ChangeEquip : ControlBase 
{

	public V_ChangeEquip Viewer;
	public M_ChangeEquip Modeler;

	public C_ChangeEquip() 
	{
	}

	public override void Build() 
	{
		name = "ChangeEquip";
		BuildModel(typeof(M_ChangeEquip));
		Modeler = ModelerGameObj.GetComponent(typeof(M_ChangeEquip)) as M_ChangeEquip;
		Modeler.Controler = this;
		BuildView("V_ChangeEquip");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ChangeEquip)) as V_ChangeEquip;
		Modeler.Viewer = Viewer;
		// Runs only after both Controler and Viewer are assigned.
		Modeler.init();
	}

	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}

}
