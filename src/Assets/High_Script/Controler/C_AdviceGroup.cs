/*
 * Creates the AdviceGroup model and the V_AdviceGroup view and links them. init runs last because
 * it binds the view's buttons and sends the list request.
 */
using UnityEngine;
using SimpleJSON;

public class C_AdviceGroup:ControlBase
{
	public	V_AdviceGroup Viewer;
	public	M_AdviceGroup Modeler;

	//[Invoked when script is loaded]
	public override void Build()
	{
		//①Build M
		name = "AdviceGroup";
		BuildModel(typeof(M_AdviceGroup));
		Modeler = ModelerGameObj.GetComponent (typeof(M_AdviceGroup)) as M_AdviceGroup;
		Modeler.Controler = this;
		//②Build V
		BuildView("V_AdviceGroup");
		Viewer = ViewerGameObj.GetComponent(typeof(V_AdviceGroup)) as V_AdviceGroup;
		Modeler.Viewer = Viewer;
		//③init M
		Modeler.init();
		
	}
	
	public override void Destroy()
	{
		// Removes the model's 18-21 listener before the base teardown.
		Modeler.Destroy();
		base.Destroy();
	}
}
