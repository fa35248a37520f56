/*
 * Builds the cross-server fight preparation model and view, links each to the other and to this
 * controller, then calls the model's init; Destroy tears down the model before the base cleanup.
 */
using UnityEngine;
using SimpleJSON;

public class C_CrossServerFightPrepare : ControlBase
{
	public V_CrossServerFightPrepare Viewer;
	public M_CrossServerFightPrepare Modeler;
	
	public override void Build(){
		//创建Model	
		name = "CrossServerFightPrepare" ;
		BuildModel(typeof(M_CrossServerFightPrepare)) ;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightPrepare)) as M_CrossServerFightPrepare;
		Modeler.Controler = this ;
		
		//创建View
		BuildView("V_CrossServerFightPrepare") ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightPrepare)) as V_CrossServerFightPrepare;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
