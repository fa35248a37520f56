/*
 * Builds a settlement item on a view object handed in: the model is created and parented under
 * _parent, then linked to the controller and the view. init runs last, so the model can use both.
 */
using UnityEngine;

public class C_TreasureRobSettlementItem : ControlBase
{
	public V_TreasureRobSettlementItem Viewer;
	public M_TreasureRobSettlementItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureRobSettlementItem";
		GameObject _model = BuildModel(typeof(M_TreasureRobSettlementItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasureRobSettlementItem)) as M_TreasureRobSettlementItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasureRobSettlementItem)) as V_TreasureRobSettlementItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
