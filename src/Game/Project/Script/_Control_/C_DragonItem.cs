/*
 * Wires a view object supplied by the caller to a new model. The model object is parented under
 * the given transform, the passed view is used instead of loading one, and then init runs.
 */
using UnityEngine;

public class C_DragonItem : ControlBase
{
	public V_DragonItem Viewer;
	public M_DragonItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "DragonItem";
		GameObject _modeler = BuildModel(typeof(M_DragonItem));
		_modeler.transform.parent = _parent;
		Modeler = (ModelerGameObj.GetComponent(typeof(M_DragonItem)) as M_DragonItem);
		ViewerGameObj = _viewer;
		Modeler.Controler = this;
		Modeler.Viewer = (ViewerGameObj.GetComponent(typeof(V_DragonItem)) as V_DragonItem);
		Modeler.init();
	}
}
