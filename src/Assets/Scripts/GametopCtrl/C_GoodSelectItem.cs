/*
 * Wraps an existing goods row in a controller. Instead of building a view it takes the given
 * viewer object and parents the model under the given transform. It runs init after both links
 * exist, and setViewActive shows or hides the row.
 */
using UnityEngine;

public class C_GoodSelectItem:ControlBase{
	public V_GoodSelectItem Viewer;
	public M_GoodSelectItem Modeler;
	public void Build(GameObject _viewer,Transform _parent){
		name = "GoodSelectItem";
		GameObject _model = BuildModel(typeof(M_GoodSelectItem));
		_model.transform.parent = _parent;
		Modeler = (M_GoodSelectItem)ModelerGameObj.GetComponent(typeof(M_GoodSelectItem)) as M_GoodSelectItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = (V_GoodSelectItem)ViewerGameObj.GetComponent(typeof(V_GoodSelectItem)) as V_GoodSelectItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public void setViewActive(bool flag){
		Viewer.gameObject.SetActive (flag);
	}
}
