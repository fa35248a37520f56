/*
 * Builds and inits the recharge activity model; show_view, called by the model on an init reply,
 * loads V_RechargeActivity and hands it over, and Destroy lets the model unregister events and
 * release textures first.
 */
using UnityEngine;

public class C_RechargeActivity : ControlBase {
	//view
	public V_RechargeActivity Viewer = null;
	//modeler
	public M_RechargeActivity Modeler = null;
	//build model
	public override void Build(){
		name = "RechargeActivity";
		
		BuildModel(typeof(M_RechargeActivity));
		
		Modeler = (M_RechargeActivity)ModelerGameObj.GetComponent(typeof(M_RechargeActivity));
		Modeler.Controler = this;	
		//------------------初始化--------------
		Modeler.init();
	}
	//----------------------------------显示窗口--------------------
	public void show_view(){
		BuildView("V_RechargeActivity");
		//获取graph
		Viewer = (V_RechargeActivity)ViewerGameObj.GetComponent(typeof(V_RechargeActivity));
		Modeler.Viewer = Viewer;
	}
	//------------------------------
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
	}
}
