/*
 * Builds the shop preview model and its "V_ShopPreview" view, links both before Modeler.init, and
 * on Destroy lets the model clean up before the base teardown.
 */
using UnityEngine;

public class C_ShopPreview : ControlBase {	
	public V_ShopPreview Viewer;
	public M_ShopPreview Modeler;
	
	public override void Build()
	{
		name = "ShopPreview";
		
		//	建立 "ShopPreview" 模型
		BuildModel(typeof(M_ShopPreview));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_ShopPreview)) as M_ShopPreview;
		Modeler.Controler = this;
		
		//	建立 "ShopPreview" 视角
		BuildView("V_ShopPreview");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ShopPreview)) as V_ShopPreview;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
