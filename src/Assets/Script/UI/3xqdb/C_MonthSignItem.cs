/*
 * Build creates and parents the model for one sign-in tile and links it with this controller and
 * the passed view. M_MonthSign calls Modeler.init afterwards, and Destroy runs the model's Destroy
 * before the base one.
 */
using UnityEngine;

public class C_MonthSignItem : ControlBase {

	public V_MonthSignItem Viewer;
	public M_MonthSignItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "MonthSignItem";

		GameObject _gobj = BuildModel(typeof(M_MonthSignItem));
		_gobj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_MonthSignItem)) as M_MonthSignItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_MonthSignItem)) as V_MonthSignItem;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}

}
