/*
 * Builds the item controller on a view object that already exists: it creates the model under
 * _parent, links model and view to each other, and calls init last, once both links are set.
 */
using UnityEngine;

public class C_TreasureRobItem : ControlBase
{
	public V_TreasureRobItem Viewer;
	public M_TreasureRobItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureRobItem";
		GameObject _model = BuildModel(typeof(M_TreasureRobItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasureRobItem)) as M_TreasureRobItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasureRobItem)) as V_TreasureRobItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
