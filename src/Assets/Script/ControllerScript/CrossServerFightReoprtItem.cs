/*
 * Sets up one list entry whose view already exists: a new model object is placed under the given
 * parent, tied to the passed view and then started, and the controller can later show or hide that
 * view.
 */
using UnityEngine;

public class C_CrossServerFightReoprtItem : ControlBase
{
	public V_CrossServerFightReoprtItem Viewer; 				// the viewer
	public M_CrossServerFightReoprtItem Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerFightReoprtItem():base()
	{
		
	}
	
	//创建自己
	public  void Build(GameObject _viewer, Transform _parent)
	{
		name = "CrossServerFightReoprtItem";
		
		GameObject obj = BuildModel(typeof(M_CrossServerFightReoprtItem));
		obj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightReoprtItem)) as M_CrossServerFightReoprtItem;
		Modeler.Controler = this;

		// The view is taken from the caller, not built, so _viewer needs a
		// V_CrossServerFightReoprtItem component, or the as cast leaves Viewer null.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightReoprtItem)) as V_CrossServerFightReoprtItem;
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
		Viewer.gameObject.active = flag;
	}

	
}
