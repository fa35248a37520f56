/*
 * Builds the shop model and its "V_Shop" view, links them before Modeler.init, and on Destroy lets
 * the model clean up before the base teardown.
 */
using UnityEngine;

public class C_Shop : ControlBase {	
	public V_Shop Viewer;
	public M_Shop Modeler;
	
	public override void Build()
	{
		name = "Shop";
		
		//	建立 "Shop" 模型
		BuildModel(typeof(M_Shop));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_Shop)) as M_Shop;
		Modeler.Controler = this;
		
		//	建立 "Shop" 视角
		BuildView("V_Shop");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Shop)) as V_Shop;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
