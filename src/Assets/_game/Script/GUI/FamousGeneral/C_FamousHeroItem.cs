/*
 * Wires one hero entry: a new model is placed under the given parent and paired with an existing
 * view object, and setViewActive shows or hides that view.
 */
using UnityEngine;

public class C_FamousHeroItem : ControlBase {
	public V_FamousHeroItem Viewer;
	public M_FamousHeroItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent){
		name = "FamousHeroItem";
		GameObject model = BuildModel(typeof(M_FamousHeroItem));
		model.transform.parent = _parent;

		Modeler = ModelerGameObj.GetComponent (typeof(M_FamousHeroItem)) as M_FamousHeroItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_FamousHeroItem)) as V_FamousHeroItem;
		Modeler.Viewer = Viewer;

		// Called last because the model's init subscribes to the viewer's click trigger.
		Modeler.init ();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
	
	public void setViewActive(bool flag)
	{
		Viewer.gameObject.active = flag;
	}
}
