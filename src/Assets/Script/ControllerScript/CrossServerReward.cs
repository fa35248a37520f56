/*
 * Builds the reward screen by creating the model, then the view by name, linking both through this
 * controller and starting the model; Destroy clears the model before the base class.
 */
using UnityEngine;



public class C_CrossServerReward : ControlBase
{
	public V_CrossServerReward Viewer; 				// the viewer
	public M_CrossServerReward Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerReward():base()
	{
		
	}
	
	//创建自己
	public override void Build()
	{
		name = "CrossServerReward";
		
		BuildModel(typeof(M_CrossServerReward));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerReward)) as M_CrossServerReward;
		Modeler.Controler = this;
		
		BuildView("V_CrossServerReward");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerReward)) as V_CrossServerReward;
		Modeler.Viewer = Viewer;
		
		// Comes after every link is assigned, so init already sees Controler and Viewer set.
		Modeler.init();
		
	}
	
	
	//析构自己
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
	
	
	
	
	
}
