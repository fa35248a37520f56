/*
 * Builds the AddPhysical model and its V_AddPhysical view, links each to the other, and only then
 * runs the model's init, which reads Viewer.
 */
using UnityEngine;
using SimpleJSON;

public class C_AddPhysical:ControlBase
{
	public V_AddPhysical Viewer;
	public M_AddPhysical Modeler;
	
	public override void Build()
	{
		name = "AddPhysical";
		BuildModel(typeof(M_AddPhysical));
		Modeler = ModelerGameObj.GetComponent(typeof(M_AddPhysical)) as M_AddPhysical;
		Modeler.Controler = this;
		BuildView("V_AddPhysical");
		Viewer = ViewerGameObj.GetComponent(typeof(V_AddPhysical)) as V_AddPhysical;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		// Lets the model drop its 38-16 listener before the base teardown runs.
		Modeler.Destroy();
		base.Destroy();
	}
}
