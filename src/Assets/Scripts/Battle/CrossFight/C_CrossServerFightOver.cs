/*
 * Builds the cross-server fight result screen. It creates the model, loads
 * "V_CrossServerFightOver", links model and view, and finally calls init. Destroy releases the
 * model before the base cleanup.
 */
using UnityEngine;
using SimpleJSON;

public class C_CrossServerFightOver : ControlBase
{
	public V_CrossServerFightOver Viewer;
	public M_CrossServerFightOver Modeler;
	
	public override void Build(){
		//创建Model	
		name = "CrossServerFightOver" ;
		BuildModel(typeof(M_CrossServerFightOver)) ;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightOver)) as M_CrossServerFightOver;
		Modeler.Controler = this ;
		
		//创建View
		BuildView("V_CrossServerFightOver") ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightOver)) as V_CrossServerFightOver;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
