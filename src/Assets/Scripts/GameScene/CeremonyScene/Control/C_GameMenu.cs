/*
 * Builds the game menu's MVC trio: it creates the M_GameMenu model and links it to this
 * controller, loads the V_GameMenu view, gives the view to the model, then calls init. Destroy
 * releases the model before the base teardown.
 */
using SimpleJSON;
using UnityEngine;

public class C_GameMenu : ControlBase {	
	public V_GameMenu	Viewer;
	public M_GameMenu	Modeler;
	
	public C_GameMenu()
	{
	}

	public override void Build()
	{
		name = "GameMenu";
		
		
		BuildModel (typeof(M_GameMenu));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_GameMenu)) as M_GameMenu;
		Modeler.Controler = this;
		
		
		BuildView ("V_GameMenu");		
		Viewer = ViewerGameObj.GetComponent(typeof(V_GameMenu)) as V_GameMenu;
		
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}



	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
