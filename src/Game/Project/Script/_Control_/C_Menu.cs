/*
 * Builds M_Menu and the V_Menu view. The view is set before init because init wires that view's
 * buttons, and Destroy unregisters the model's events before the base teardown.
 */
using UnityEngine;

public class C_Menu : ControlBase
{
	public V_Menu Viewer;
	public M_Menu Modeler;
	
	public override void Build()
	{
		name = "Menu";
		BuildModel(typeof(M_Menu));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_Menu)) as M_Menu);
		Modeler.Controler = this;
		BuildView("V_Menu");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_Menu)) as V_Menu);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
