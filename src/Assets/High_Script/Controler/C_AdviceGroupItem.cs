/*
 * Builds one advice list row: the model goes under the given parent, while the view is an existing
 * row object passed in instead of being loaded.
 */
using UnityEngine;
using SimpleJSON;

public class C_AdviceGroupItem:ControlBase
{
	public	V_AdviceGroupItem Viewer;
	public	M_AdviceGroupItem Modeler;
	/// <summary>
	/// M_AdviceGroup calls this right before setInfo, so Modeler must be ready when it returns.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent)
	{
		//①Build M
		name = "AdviceGroupItem";
		GameObject _model = BuildModel(typeof(M_AdviceGroupItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_AdviceGroupItem)) as M_AdviceGroupItem;
		Modeler.Controler = this;
		//②Build V
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_AdviceGroupItem)) as V_AdviceGroupItem;
		Modeler.Viewer = Viewer;
		//③init M
		Modeler.init();
		
	}
}
