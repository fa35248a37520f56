/*
 * Wires a caller-supplied view object to a new head item model. The model object is parented under
 * the given transform and linked to this controller, then init runs.
 */
using UnityEngine;

public class C_headItem : ControlBase
{
	public V_headItem Viewer;
	public M_headItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "headItem";
		GameObject _modeler = BuildModel(typeof(M_headItem));
		_modeler.transform.parent = _parent;
		Modeler = (ModelerGameObj.GetComponent(typeof(M_headItem)) as M_headItem);
		ViewerGameObj = _viewer;
		Modeler.Controler = this;
		Modeler.Viewer = (ViewerGameObj.GetComponent(typeof(V_headItem)) as V_headItem);
		Modeler.init();
	}
}
