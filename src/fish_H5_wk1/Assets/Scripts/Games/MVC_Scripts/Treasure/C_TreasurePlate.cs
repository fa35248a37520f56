/*
 * Wraps a given view object instead of loading one. The new model is parented under _parent, model
 * and view are linked, and Modeler.init runs last. Destroy tears down the model before the base.
 */
using UnityEngine;

public class C_TreasurePlate : ControlBase
{
	public V_TreasurePlate Viewer;
	public M_TreasurePlate Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasurePlate";
		GameObject _model = BuildModel(typeof(M_TreasurePlate));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasurePlate)) as M_TreasurePlate;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasurePlate)) as V_TreasurePlate;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
