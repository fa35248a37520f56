/*
 * Builds the chat screen: creates the M_Chat model and V_Chat view, links model to controller and
 * view, then calls the model's init.
 */
using UnityEngine;

public class C_Chat : ControlBase 
{
	public V_Chat Viewer;
	public M_Chat Modeler;
	
	public override void Build()
    {
		name = "Chat";
		BuildModel(typeof(M_Chat));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Chat)) as M_Chat ;
		Modeler.Controler = this;
		BuildView("V_Chat");
        Viewer = ViewerGameObj.GetComponent(typeof(V_Chat)) as V_Chat;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
    {
		Modeler.Destroy();
		base.Destroy();
	}
	
}
