/*
 * Controller that builds its model and then its view, links each to the other, and only then calls
 * the model's init. Destroy releases the model before the base teardown.
 */
using UnityEngine;

public class C_MonthGift : ControlBase {
	public V_MonthGift Viewer;
	public M_MonthGift Modeler;
	
	public C_MonthGift(){
	}
	
	public override void Build(){
		
		name = "MonthGift";
		
		BuildModel(typeof(M_MonthGift));
		
		Modeler = (this.ModelerGameObj.GetComponent(typeof(M_MonthGift)) as M_MonthGift);
		Modeler.Controler = this;
		
		BuildView("V_MonthGift");
		
		
		Viewer = (this.ViewerGameObj.GetComponent(typeof(V_MonthGift)) as V_MonthGift);
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
		
	}
}
