/*
 * Builds the boss fight screen: model, controller link, V_BossFight view, view link, then init
 * last, because init reads Viewer. Destroy runs the model's cleanup before the base teardown.
 */
using UnityEngine;

public class C_BossFight : ControlBase {

	public V_BossFight Viewer;
	public M_BossFight Modeler;
	public override void Build()
	{
		name = "BossFight";
		
		BuildModel(typeof(M_BossFight));
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_BossFight)) as M_BossFight;
		Modeler.Controler = this;
		
		BuildView("V_BossFight");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_BossFight)) as V_BossFight;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
