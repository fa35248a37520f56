/*
 * Builds the controller on a view object handed in: it creates the model under _parent, links the
 * model to the controller and the view, and calls init last, once both references are in place.
 */
using UnityEngine;

public class C_TreasureAvoidWar : ControlBase
{
	public V_TreasureAvoidWar Viewer;
	public M_TreasureAvoidWar Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureAvoidWar";
		GameObject _model = BuildModel(typeof(M_TreasureAvoidWar));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasureAvoidWar)) as M_TreasureAvoidWar;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasureAvoidWar)) as V_TreasureAvoidWar;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
