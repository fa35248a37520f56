/*
 * Creates the invite-code model and view, links the model to this controller and to the view, and
 * only then starts the model with init.
 */
using UnityEngine;

public class C_InviteCode : ControlBase
{
	public V_InviteCode Viewer;
	public M_InviteCode Modeler;
	
	public override void Build()
	{
		name = "InviteCode";
		BuildModel(typeof(M_InviteCode));
		Modeler = ModelerGameObj.GetComponent (typeof(M_InviteCode)) as M_InviteCode;
		Modeler.Controler = this;
		BuildView("V_InviteCode");
		Viewer = ViewerGameObj.GetComponent(typeof(V_InviteCode)) as V_InviteCode;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
