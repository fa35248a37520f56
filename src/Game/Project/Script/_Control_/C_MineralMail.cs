/*
 * Builds the mineral mail model, loads the V_MineralMail view, gives the view to the model and
 * links it to this controller, then calls init.
 */
using UnityEngine;

public class C_MineralMail : ControlBase
{
	public V_MineralMail Viewer;
	public M_MineralMail Modeler;
	
	public override void Build()
	{
		name = "MineralMail";
		BuildModel(typeof(M_MineralMail));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_MineralMail)) as M_MineralMail);
		Modeler.Controler = this;
		BuildView("V_MineralMail");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_MineralMail)) as V_MineralMail);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
