/*
 * Builds the shop card model and its "V_ShopCard" view, links both before Modeler.init, and on
 * Destroy lets the model clean up before the base teardown.
 */
using UnityEngine;

public class C_ShopCard : ControlBase {
	
	public V_ShopCard Viewer;
	public M_ShopCard Modeler;
	
	public override void Build()
	{
		name = "ShopCard";
		
		//	建立 "ShopCard" 模型
		BuildModel(typeof(M_ShopCard));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_ShopCard)) as M_ShopCard;
		Modeler.Controler = this;
		
		//	建立 "ShopCard" 视角
		BuildView("V_ShopCard");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ShopCard)) as V_ShopCard; 
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
