/*
 * Builds the CopyPoint screen by creating its model, loading the V_CopyPoint view, linking model,
 * controller and view, then initialising the model. Destroy tears down the model before the base
 * object.
 */
using UnityEngine;

public class C_CopyPoint : ControlBase {
	public V_CopyPoint Viewer;
	public M_CopyPoint Modeler;
	public C_CopyPoint()
	{
		
	}
	
	override public void Build() {
		
		this.name = "CopyPoint";
		
		this.BuildModel(typeof(M_CopyPoint));
		
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_CopyPoint)) as M_CopyPoint;
		
		//设置Model字段
		this.Modeler.Controler = this;
		
		base.BuildView("V_CopyPoint");
		
		//设置主界面
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_CopyPoint)) as V_CopyPoint;
				
		this.Modeler.Viewer = this.Viewer;
		// init runs last, so the model already holds both Controler and Viewer.
		this.Modeler.init();
	}
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
