/*
 * Builds an item model under the given parent and attaches it to a view object that already exists
 * rather than creating one, then links the pair and initialises the model.
 */
using UnityEngine;

public class C_FirstRechargeItem : ControlBase
{
	public V_FirstRechargeItem Viewer;

	public M_FirstRechargeItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "FirstRechargeItem";
		GameObject gameObject = BuildModel(typeof(M_FirstRechargeItem));
		gameObject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_FirstRechargeItem)) as M_FirstRechargeItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_FirstRechargeItem)) as V_FirstRechargeItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
