/*
 * Builds one chat row around an existing view object: the model object is parented under _parent,
 * wired to the passed V_ChatItem, then initialised.
 */
using UnityEngine;

public class C_ChatItem : ControlBase 
{
	public V_ChatItem Viewer;
	public M_ChatItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
    {
		name = "ChatItem";
		GameObject Row = BuildModel(typeof(M_ChatItem));
		Row.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ChatItem)) as M_ChatItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_ChatItem)) as V_ChatItem;;
        Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
