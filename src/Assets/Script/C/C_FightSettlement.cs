/*
 * Builds the FightSettlement screen: it creates the model, loads the V_FightSettlement view and
 * links them together.
 */
using UnityEngine;

public class C_FightSettlement : ControlBase {
	public V_FightSettlement Viewer;
	public M_FightSettlement Modeler;
	public C_FightSettlement()
	{
		
	}
	
	override public void Build() {
		
		this.name = "FightSettlement";
		
		this.BuildModel(typeof(M_FightSettlement));
		
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_FightSettlement)) as M_FightSettlement;
		
		//设置Model字段
		this.Modeler.Controler = this;
		
		base.BuildView("V_FightSettlement");
		
		//设置主界面
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_FightSettlement)) as V_FightSettlement;
				
		this.Modeler.Viewer = this.Viewer;
		// init comes after both links are set, so the model can reach its view and controller.
		this.Modeler.init();
	}
	
}
