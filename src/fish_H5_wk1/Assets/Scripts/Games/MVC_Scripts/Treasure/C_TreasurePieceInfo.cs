/*
 * Builds the piece-info controller on a view object handed in: it creates the model under _parent,
 * links the model to the controller and the view, and calls init last, once both references are
 * set.
 */
using UnityEngine;

public class C_TreasurePieceInfo : ControlBase
{
	public V_TreasurePieceInfo Viewer;
	public M_TreasurePieceInfo Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasurePieceInfo";
		GameObject _model = BuildModel(typeof(M_TreasurePieceInfo));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasurePieceInfo)) as M_TreasurePieceInfo;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasurePieceInfo)) as V_TreasurePieceInfo;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
