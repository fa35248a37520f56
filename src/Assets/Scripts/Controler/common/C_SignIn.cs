/*
 * Creates the sign-in model, loads the "V_SignIn" view, links both to this controller, and
 * initializes the model once those links are set; Destroy clears the model first.
 */
using UnityEngine;

public class C_SignIn : ControlBase
{
	public V_SignIn Viewer;
	public M_SignIn Modeler;
	
	public override void Build()
	{
		name = "SignIn";
		GameObject g = BuildModel(typeof(M_SignIn));

		Modeler = ModelerGameObj.GetComponent(typeof(M_SignIn)) as M_SignIn;
		Modeler.Controler = this;
		
		BuildView("V_SignIn");
		Viewer = ViewerGameObj.GetComponent(typeof(V_SignIn)) as V_SignIn;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
