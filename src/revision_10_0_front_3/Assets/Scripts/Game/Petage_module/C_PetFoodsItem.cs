/*
 * Wraps one pet food entry whose view already exists. The caller passes the view object and a
 * parent. The model object is parented there, both are cross-linked, and `init` runs last.
 * `Destroy` releases the model first.
 */
using UnityEngine;

public class C_PetFoodsItem : ControlBase 
{
	public V_PetFoodsItem Viewer;
	public M_PetFoodsItem Modeler;

	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "PetFoodsItem";
		
		GameObject ModelerObj = BuildModel(typeof(M_PetFoodsItem));
		ModelerObj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetFoodsItem)) as M_PetFoodsItem;
		Modeler.Controler = this;
		
		// No view is built here; the caller's object becomes the view.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetFoodsItem)) as V_PetFoodsItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}

	public void setViewActive(bool flag)
	{
		// Uses the legacy `GameObject.active` property to show or hide the entry.
		Viewer.gameObject.active = flag;
	}
}
