/*
 * Builds one PK rewards item whose model object goes under the given parent, while its view is an
 * existing object passed in by the caller.
 */
using UnityEngine;

public class C_PKRewardsItem : ControlBase
{
	public V_PKRewardsItem Viewer;
	public M_PKRewardsItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "PKRewardsItem";
		GameObject obj = BuildModel (typeof( M_PKRewardsItem));
		obj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent (typeof(M_PKRewardsItem)) as M_PKRewardsItem;
		Modeler.Controler = this;
		
		// The caller's object is adopted as the view, so no view is built here.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_PKRewardsItem)) as V_PKRewardsItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
	
	/// <summary>
	/// This toggles only the view object.
	/// </summary>
	public void setViewActive(bool flag) {
		Viewer.gameObject.active = flag;
	}
}
