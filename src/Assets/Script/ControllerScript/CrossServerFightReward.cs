/*
 * Builds the cross-server fight reward screen. The model object is created first, then the
 * V_CrossServerFightReward view, and Modeler.init is called only once the model holds both its
 * controller and its view.
 */
using UnityEngine;

public class C_CrossServerFightReward : ControlBase
{
	public V_CrossServerFightReward Viewer; 				// the viewer
	public M_CrossServerFightReward Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerFightReward():base()
	{
		
	}
	
	//创建自己
	public override void Build()
	{
		name = "CrossServerFightReward";
		
		BuildModel(typeof(M_CrossServerFightReward));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightReward)) as M_CrossServerFightReward;
		Modeler.Controler = this;
		
		BuildView("V_CrossServerFightReward");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightReward)) as V_CrossServerFightReward;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
		
	}
	
	
	//析构自己
	public override void Destroy()
	{
		// The model is destroyed before base.Destroy runs.
		Modeler.Destroy();
		
		base.Destroy();
	}
	
	
}
