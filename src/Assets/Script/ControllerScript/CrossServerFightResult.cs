/*
 * Builds the result screen: the model object and its component come first, then the view by name,
 * and init runs only after the model holds both the controller and the view.
 */
using UnityEngine;



public class C_CrossServerFightResult : ControlBase
{
	public V_CrossServerFightResult Viewer; 				// the viewer
	public M_CrossServerFightResult Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerFightResult():base()
	{
		
	}
	
	//创建
	public override void Build()
	{
		name = "CrossServerFightResult";
		
		BuildModel(typeof(M_CrossServerFightResult));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightResult)) as M_CrossServerFightResult;
		Modeler.Controler = this;
		
		BuildView("V_CrossServerFightResult");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightResult)) as V_CrossServerFightResult;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
		
	}
	
	
	//析构
	public override void Destroy()
	{
		// The model's cleanup runs before the base class's own teardown.
		Modeler.Destroy();
		
		base.Destroy();
	}
	
	
	
}
