/*
 * Builds the level turntable screen: it creates the model and view and links them before calling
 * init. Destroy runs the model's Destroy before the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_LevelTurntable : ControlBase {
	public V_LevelTurntable Viewer;
	public M_LevelTurntable Modeler;
	
	
	public override void Build ()
	{
		name = "LevelTurntable";
		
		BuildModel(typeof(M_LevelTurntable));
		Modeler=ModelerGameObj.GetComponent(typeof(M_LevelTurntable)) as M_LevelTurntable;
		Modeler.Controler = this;
		
		BuildView("V_LevelTurntable");
		Viewer=ViewerGameObj.GetComponent(typeof(V_LevelTurntable)) as V_LevelTurntable;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy();
		
		base.Destroy ();
	}
}
