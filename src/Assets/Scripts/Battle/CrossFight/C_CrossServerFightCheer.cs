/*
 * Builds the cross-server cheer screen. It creates the model first, then loads the view named
 * "V_CrossServerFightCheer". It links both ways and then calls init. Destroy calls the model's
 * Destroy before the base one.
 */
using UnityEngine;
using SimpleJSON;

public class C_CrossServerFightCheer : ControlBase
{
	public V_CrossServerFightCheer Viewer;
	public M_CrossServerFightCheer Modeler;
	
	public override void Build(){
		//创建Model	
		name = "CrossServerFightCheer" ;
		BuildModel(typeof(M_CrossServerFightCheer)) ;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightCheer)) as M_CrossServerFightCheer;
		Modeler.Controler = this ;
		
		//创建View
		BuildView("V_CrossServerFightCheer") ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightCheer)) as V_CrossServerFightCheer;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
