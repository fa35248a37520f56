/*
 * Builds the icon controller on a view object handed in: it creates the model under _parent, links
 * model, controller and view, and calls init only after the links are set.
 */
using UnityEngine;

public class C_TreasureIcon : ControlBase
{
	public V_TreasureIcon Viewer;
	public M_TreasureIcon Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureIcon";
		GameObject _model = BuildModel(typeof(M_TreasureIcon));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasureIcon)) as M_TreasureIcon;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasureIcon)) as V_TreasureIcon;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
