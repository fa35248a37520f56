/*
 * Builds the main scene's MVC trio: it creates the M_MainScene model and links it back, loads the
 * V_MainScene view, hands that view to the model, then calls init. Destroy releases the model
 * first, then the base.
 */
using UnityEngine;


public class C_MainScene : ControlBase {	
	public V_MainScene	Viewer;
	public M_MainScene	Modeler;

	public C_MainScene()
	{
	}

	
	public override void Build()
	{
		name = "MainScene";
		
		
		BuildModel (typeof(M_MainScene));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_MainScene)) as M_MainScene;
		Modeler.Controler = this;
		
		
		BuildView ("V_MainScene");		
		Viewer = ViewerGameObj.GetComponent(typeof(V_MainScene)) as V_MainScene;
		
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

	
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
