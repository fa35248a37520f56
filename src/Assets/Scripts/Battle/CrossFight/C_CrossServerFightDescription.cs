/*
 * Builds the cross-server fight description screen. It creates the model, then the view loaded by
 * name, and sets the two-way links before init runs. Destroy releases the model first and then
 * lets the base class clean up.
 */
using UnityEngine;
using SimpleJSON;

public class C_CrossServerFightDescription : ControlBase
{
	public V_CrossServerFightDescription Viewer;
	public M_CrossServerFightDescription Modeler;
	
	public override void Build(){
		//创建Model	
		name = "CrossServerFightDescription" ;
		BuildModel(typeof(M_CrossServerFightDescription)) ;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightDescription)) as M_CrossServerFightDescription;
		Modeler.Controler = this ;
		
		//创建View
		BuildView("V_CrossServerFightDescription") ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightDescription)) as V_CrossServerFightDescription;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
