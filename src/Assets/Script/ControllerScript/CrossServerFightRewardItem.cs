/*
 * Links one reward entry to a view the caller supplies, places a newly built model object under
 * the given parent, starts the model, and lets the caller toggle that view's visibility.
 */
using UnityEngine;

public class C_CrossServerFightRewardItem : ControlBase
{
	public V_CrossServerFightRewardItem Viewer; 				// the viewer
	public M_CrossServerFightRewardItem Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerFightRewardItem():base()
	{
		
	}
	
	//创建自己
	public  void Build(GameObject _viewer, Transform _parent)
	{
		name = "CrossServerFightPrizesItem";
		
		GameObject obj = BuildModel(typeof(M_CrossServerFightRewardItem));
		// Only the model object is re-parented; the supplied view stays wherever the caller placed
		// it.
		obj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightRewardItem)) as M_CrossServerFightRewardItem;
		Modeler.Controler = this;
		
		
		
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightRewardItem)) as V_CrossServerFightRewardItem;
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
		// SetActive switches the whole view object, so its children are shown or hidden with it.
		Viewer.gameObject.SetActive (flag);
	}
	
}
