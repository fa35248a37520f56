/*
 * Builds model and view components, gives the model references to this controller and view, then
 * initializes it; Destroy cleans up the model before base teardown.
 */
using UnityEngine;
/*
 * 将领进阶
 * */
public class C_GeneralsAdvanced : ControlBase
{
	public V_GeneralsAdvanced Viewer;
	public M_GeneralsAdvanced Modeler;
	
	public override void Build()
	{
		name = "GeneralsAdvanced";
		GameObject _m1 = BuildModel(typeof(M_GeneralsAdvanced));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GeneralsAdvanced)) as M_GeneralsAdvanced;
		Modeler.Controler = this;
		
		BuildView("V_GeneralsAdvanced");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GeneralsAdvanced)) as V_GeneralsAdvanced;
		Modeler.Viewer = Viewer;
		
		// Runs only after both references are set.
		Modeler.init();
	}
	
	
	
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
