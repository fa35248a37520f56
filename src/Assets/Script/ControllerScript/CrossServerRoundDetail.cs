/*
 * Builds the cross-server round detail screen. It creates the model component, points it back at
 * this controller, loads the V_CrossServerRoundDetail view, hands that view to the model and then
 * runs Modeler.init.
 */
using UnityEngine;

public class C_CrossServerRoundDetail : ControlBase
{
	public V_CrossServerRoundDetail Viewer; 				// the viewer
	public M_CrossServerRoundDetail Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerRoundDetail():base()
	{
		
	}
	
	//创建自己
	public override void Build()
	{
		name = "CrossServerRoundDetail";
		
		BuildModel(typeof(M_CrossServerRoundDetail));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerRoundDetail)) as M_CrossServerRoundDetail;
		Modeler.Controler = this;
		
		BuildView("V_CrossServerRoundDetail");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerRoundDetail)) as V_CrossServerRoundDetail;
		Modeler.Viewer = Viewer;
		
		
		Modeler.init();
		
	}
	
	
	//析构自己
	public override void Destroy()
	{
		// Model teardown comes first, then base.Destroy.
		Modeler.Destroy();
		
		base.Destroy();
	}	
	

	
}
