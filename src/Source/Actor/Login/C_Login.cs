/*
 * Builds the login model and view, gives the model references to this controller and the view, and
 * only then runs the model's init.
 */
using UnityEngine;

public class C_Login : ControlBase
{
    public V_Login Viewer;
    public M_Login Modeler;
    
	public override void Build()
	{
        name = "Login";
        BuildModel(typeof(M_Login));
        Modeler = ModelerGameObj.GetComponent(typeof(M_Login)) as M_Login;
        Modeler.Controler = this;

        BuildView("V_Login");
        Viewer = ViewerGameObj.GetComponent(typeof(V_Login)) as V_Login;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

}
