/*
 * Builds the login-days model and loads the "V_LoginDays" view itself, links model, controller and
 * view, then initializes the model; Destroy runs the model's Destroy before the base teardown.
 */
using UnityEngine;

public class C_LoginDays : ControlBase
{
	public V_LoginDays Viewer;
	public M_LoginDays Modeler;
	
	public override void Build()
	{
		name = "LoginDays";
		GameObject g = BuildModel(typeof(M_LoginDays));
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_LoginDays)) as M_LoginDays;
		Modeler.Controler = this;
		
		BuildView("V_LoginDays");
		Viewer = ViewerGameObj.GetComponent(typeof(V_LoginDays)) as V_LoginDays;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
