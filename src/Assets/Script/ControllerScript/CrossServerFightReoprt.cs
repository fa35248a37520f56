/*
 * Builds this screen by creating the model object, taking its M_CrossServerFightReoprt component,
 * then building the view by name and linking model, controller and view before starting the model;
 * teardown destroys the model before the base class.
 */
using UnityEngine;

public class C_CrossServerFightReoprt : ControlBase
{
	public V_CrossServerFightReoprt Viewer; 				// the viewer
	public M_CrossServerFightReoprt Modeler;				// the model
		
		
		//构造方法
	public C_CrossServerFightReoprt():base()
	{
	
	}
	
	//创建自己
	public override void Build()
	{
		name = "CrossServerFightReoprt";
			
		BuildModel(typeof(M_CrossServerFightReoprt));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightReoprt)) as M_CrossServerFightReoprt;
		Modeler.Controler = this;
			
		BuildView("V_CrossServerFightReoprt");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightReoprt)) as V_CrossServerFightReoprt;
		Modeler.Viewer = Viewer;
		
		// Runs last, once Controler and Viewer are both set on the model.
		Modeler.init();

	}
	
	
	//析构自己
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
	
	
}
