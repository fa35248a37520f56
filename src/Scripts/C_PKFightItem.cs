/*
 * Builds the controller for one PK fight entry. Unlike the screen controllers, it reuses a view
 * object passed in rather than building one. The model object is placed under _parent, then linked
 * with the given view's V_PKFightItem before init.
 */
using UnityEngine;

public class C_PKFightItem : ControlBase
{
	public V_PKFightItem Viewer;
	public M_PKFightItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "PKFightItem";
		GameObject obj = BuildModel (typeof( M_PKFightItem));
		obj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent (typeof(M_PKFightItem)) as M_PKFightItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_PKFightItem)) as V_PKFightItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
	
	/// <summary>
	/// Shows or hides the passed-in view object as a whole.
	/// </summary>
	public void setViewActive(bool flag) {
		Viewer.gameObject.active = flag;
	}
}
