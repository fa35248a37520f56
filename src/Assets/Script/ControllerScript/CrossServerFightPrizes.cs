/*
 * Builds the cross-server fight prizes screen. It creates a model object and the
 * V_CrossServerFightPrizes view, links the model to this controller and to that view, and then
 * initialises the model; Destroy tears the model down before the base cleanup.
 */
using UnityEngine;



public class C_CrossServerFightPrizes : ControlBase
{
	public V_CrossServerFightPrizes Viewer; 				// the viewer
	public M_CrossServerFightPrizes Modeler;				// the model
		
		
		//构造方法
	public C_CrossServerFightPrizes():base()
	{
	
	}
	
	//创建自己
	public override void Build()
	{
		name = "CrossServerFightPrizes";
			
		BuildModel(typeof(M_CrossServerFightPrizes));
		// The as cast gives null if the component is missing, and the next line would then throw a
		// NullReferenceException.
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightPrizes)) as M_CrossServerFightPrizes;
		Modeler.Controler = this;
			
		BuildView("V_CrossServerFightPrizes");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightPrizes)) as V_CrossServerFightPrizes;
		Modeler.Viewer = Viewer;
		
		Modeler.init();

	}
	
	
	//析构自己
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
	
	

}
