/*
 * Attaches a new model to a reward row view passed in by the caller, puts the model object under
 * the given parent, starts it, and offers a switch to show or hide the row.
 */
using UnityEngine;

public class C_CrossServerRewardItem : ControlBase
{
	public V_CrossServerRewardItem Viewer; 				// the viewer
	public M_CrossServerRewardItem Modeler;				// the model
	
	
	//构造方法
	public C_CrossServerRewardItem():base()
	{
		
	}
	
	//创建自己
	public  void Build(GameObject _viewer, Transform _parent)
	{
		name = "PKRewardsItem";
		
		GameObject obj = BuildModel(typeof(M_CrossServerRewardItem));
		obj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerRewardItem)) as M_CrossServerRewardItem;
		Modeler.Controler = this;
		
		

		

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerRewardItem)) as V_CrossServerRewardItem;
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
		// Sets only the view object's active flag; the model and its object are left as they are.
		Viewer.gameObject.active = flag;
	}
	
}
