/*
 * Pairs one recharge activity row, whose view object the caller has already instantiated, with a
 * new model parented under the given transform; init then hooks the row's reward button.
 */
using UnityEngine;

public class C_SingleRechargeItem:ControlBase 
{
	
	public V_SingleRechargeItem Viewer;
	public M_SingleRechargeItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent) 
	{
		name = "SingleRechargeItem";
		GameObject _model = BuildModel(typeof(M_SingleRechargeItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_SingleRechargeItem)) as M_SingleRechargeItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_SingleRechargeItem)) as V_SingleRechargeItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
