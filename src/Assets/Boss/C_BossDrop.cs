/*
 * Builds a boss-drop entry around a view object given by the caller instead of loading one. The
 * new model object is parented under _parent and linked to both this controller and the view. The
 * model's init is not called here.
 */
using UnityEngine;

public class C_BossDrop : ControlBase {

	public V_BossDrop Viewer;
	public M_BossDrop Modeler;


	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "BossDrop";
		GameObject newgo = BuildModel(typeof(M_BossDrop));
		
		newgo.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_BossDrop)) as M_BossDrop;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_BossDrop)) as V_BossDrop;
		Modeler.Viewer = Viewer;
	}
}
