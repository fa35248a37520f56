/*
 * Builds the recharge gift screen: model first, then the V_RechargeGift view, linked both ways
 * before init, which sends the first server request. Destroy drops the model's listeners before
 * the base teardown.
 */
using UnityEngine;

public class C_RechargeGift : ControlBase {


    public V_RechargeGift Viewer;
    public M_RechargeGift Modeler;

	public override void Build()
    {		
		name = "RechargeGift";
		GameObject _model = BuildModel(typeof(M_RechargeGift));
		Modeler = (M_RechargeGift)ModelerGameObj.GetComponent(typeof(M_RechargeGift)) as M_RechargeGift;
		Modeler.Controler = this;
		GameObject _view = BuildView("V_RechargeGift");
		Viewer = (V_RechargeGift)ViewerGameObj.GetComponent(typeof(V_RechargeGift)) as V_RechargeGift;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
