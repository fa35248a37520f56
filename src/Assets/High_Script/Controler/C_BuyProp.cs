/*
 * Builds a BuyProp entry on a view object the caller supplies, parents its model under _parent,
 * then links model and view and runs init.
 */
using UnityEngine;

public class C_BuyProp:ControlBase
{
	public V_BuyProp Viewer;
	public M_BuyProp Modeler;
	
	//[Invoked when script is loaded]
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "BuyProp";
		
		GameObject _model = BuildModel(typeof(M_BuyProp));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_BuyProp)) as M_BuyProp;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_BuyProp)) as V_BuyProp;
		Modeler.Viewer = Viewer;
		Modeler.init();
		
	}
}
