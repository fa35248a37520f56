/*
 * Wires one shop prop entry. Its model is placed under the given parent, the caller's existing
 * object is adopted as the view instead of building one, and init is called after both links are
 * set.
 */
using UnityEngine;

public class C_ShopProp : ControlBase {
	
	public V_ShopProp Viewer;
	public M_ShopProp Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ShopProp";
		
		//	建立 "ShopProp" 模型
		GameObject m_shopPropObj = BuildModel(typeof(M_ShopProp));
		m_shopPropObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ShopProp)) as M_ShopProp;
		Modeler.Controler = this;
		
		//	建立 "ShopProp" 视角
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ShopProp)) as V_ShopProp;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
