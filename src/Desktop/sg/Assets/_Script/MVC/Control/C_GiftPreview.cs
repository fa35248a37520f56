/*
 * Builds the gift preview model and its "V_GiftPreview" view, links each to the other, and calls
 * Modeler.init only once both Controler and Viewer are set.
 */
using UnityEngine;

public class C_GiftPreview : ControlBase {	
	public V_GiftPreview Viewer;
	public M_GiftPreview Modeler;
	
	public override void Build()
	{
		name = "GiftPreview";
		
		//	建立 "GiftPreview" 模型
		BuildModel(typeof(M_GiftPreview));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_GiftPreview)) as M_GiftPreview;
		Modeler.Controler = this;
		
		//	建立 "GiftPreview" 视角
		BuildView("V_GiftPreview");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GiftPreview)) as V_GiftPreview;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
