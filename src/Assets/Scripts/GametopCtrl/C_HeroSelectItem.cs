/*
 * Wraps an existing hero row in a controller. The model is parented under the given transform, and
 * the supplied viewer object is used as the view. init runs once both are linked, and
 * setViewActive toggles the row's visibility.
 */
using UnityEngine;

public class C_HeroSelectItem : ControlBase {

	public V_HeroSelectItem Viewer;
	public M_HeroSelectItem Modeler;
	public void Build(GameObject _viewer,Transform _parent){		
		name = "HeroSelectItem";
		GameObject _model = BuildModel(typeof(M_HeroSelectItem));
		_model.transform.parent = _parent;
		Modeler = (M_HeroSelectItem)ModelerGameObj.GetComponent(typeof(M_HeroSelectItem)) as M_HeroSelectItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = (V_HeroSelectItem)ViewerGameObj.GetComponent(typeof(V_HeroSelectItem)) as V_HeroSelectItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public void setViewActive(bool flag){
		Viewer.gameObject.SetActive (flag);
	}
}
