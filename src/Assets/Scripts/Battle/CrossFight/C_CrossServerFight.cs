/*
 * Creates the cross-server fight screen. Build makes the model, loads the view by its name, links
 * the two both ways and calls init last. Destroy tears down the model before the base cleanup.
 */
using UnityEngine;
using SimpleJSON;

public class C_CrossServerFight : ControlBase
{
	public V_CrossServerFight Viewer;
	public M_CrossServerFight Modeler;
	
	public override void Build(){
		//创建Model	
		name = "CrossServerFight" ;
		BuildModel(typeof(M_CrossServerFight)) ;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFight)) as M_CrossServerFight;
		Modeler.Controler = this ;
		
		//创建View
		BuildView("V_CrossServerFight") ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFight)) as V_CrossServerFight;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
