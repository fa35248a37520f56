/*
 * Controls the activity screen. Build creates the M_Activity model and V_Activity view and links
 * them, then initialises the model. Destroy tears the model down before the base.
 */
using UnityEngine;

public class C_Activity : ControlBase {
	
	public V_Activity Viewer;
	
	public M_Activity Modeler;
	
	public C_Activity ()
		{
	
	
	}
	public override void Build()
	{
		name="Activity";
		GameObject tagGameObject=BuildModel(typeof(M_Activity));
		Modeler=ModelerGameObj.GetComponent(typeof(M_Activity)) as M_Activity;
		Modeler.Controler=this;

		BuildView("V_Activity");
		Viewer=ViewerGameObj.GetComponent(typeof(V_Activity)) as V_Activity;
		Modeler.Viewer=Viewer;
		
		// Runs only after Controler and Viewer are both assigned, so init can reach them.
		Modeler.init();
		
		
	}
	
	public override  void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
