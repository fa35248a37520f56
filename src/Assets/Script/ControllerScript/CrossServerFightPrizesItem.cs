/*
 * Controls one prize entry. Unlike the screen controllers, it does not build its own view: it
 * takes a view object from the caller, parents the new model object under a given transform, and
 * can show or hide that view.
 */
using UnityEngine;

public class C_CrossServerFightPrizesItem : ControlBase
{
	public V_CrossServerFightPrizesItem Viewer; 				// the viewer
	public M_CrossServerFightPrizesItem Modeler;				// the model
		
		
		//构造方法
	public C_CrossServerFightPrizesItem():base()
	{
	
	}
	
	//创建自己
	public  void Build(GameObject _viewer, Transform _parent)
	{
		name = "CrossServerFightPrizesItem";
			
		GameObject obj = BuildModel(typeof(M_CrossServerFightPrizesItem));
		obj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightPrizesItem)) as M_CrossServerFightPrizesItem;
		Modeler.Controler = this;
		

		

		// ViewerGameObj comes from the argument rather than from BuildView, so the object must
		// already exist and carry a V_CrossServerFightPrizesItem component, or Viewer is null.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightPrizesItem)) as V_CrossServerFightPrizesItem;
		Modeler.Viewer = Viewer;		
		
		Modeler.init();

	}
	
	
	//析构自己
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
	
	//隐藏
	public void setViewActive(bool flag)
	{
		// Only the view's GameObject is toggled; the model object stays as it is.
		Viewer.gameObject.active = flag;
	}

}
