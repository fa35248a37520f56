/*
 * Builds one arena entry on a caller-supplied view object and places its model under the given
 * parent before linking and running init.
 */
using UnityEngine;

public class C_ArenaItem:ControlBase
{
	public V_ArenaItem Viewer;
	public M_ArenaItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "ArenaItem";
		GameObject _model = BuildModel(typeof(M_ArenaItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ArenaItem)) as M_ArenaItem;
		Modeler.Controler = this;
		// The view must already carry V_ArenaExchange's counterpart, V_ArenaItem, or Viewer is
		// null.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ArenaItem)) as V_ArenaItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
