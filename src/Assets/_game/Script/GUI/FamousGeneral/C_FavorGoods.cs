/*
 * Pairs a new favor-goods model, placed under the given parent, with an already existing view
 * object; setViewActive toggles that view's visibility.
 */
using UnityEngine;

public class C_FavorGoods : ControlBase {
	public V_FavorGoods Viewer;
	public M_FavorGoods Modeler;
	
	public void Build(GameObject _viewer,Transform _parent){
		name = "FavorGoods";
		GameObject model = BuildModel(typeof(M_FavorGoods));
		model.transform.parent = _parent;

		Modeler = ModelerGameObj.GetComponent (typeof(M_FavorGoods)) as M_FavorGoods;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_FavorGoods)) as V_FavorGoods;
		Modeler.Viewer = Viewer;
		
		// Runs after both links are set, so init sees the controller and viewer.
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
