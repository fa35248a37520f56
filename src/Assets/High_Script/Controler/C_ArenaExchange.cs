/*
 * Builds an ArenaExchange entry on a view object the caller supplies, placing the model under the
 * given parent before linking and init.
 */
using UnityEngine;

public class C_ArenaExchange:ControlBase
{
	public V_ArenaExchange Viewer;
	public M_ArenaExchange Modeler;
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ArenaExchange";
		GameObject _model = BuildModel(typeof(M_ArenaExchange));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_ArenaExchange)) as M_ArenaExchange;
		Modeler.Controler = this;
		// No view is loaded here; without a V_ArenaExchange component on this object, Viewer is
		// null.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ArenaExchange)) as V_ArenaExchange;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
