/*
 * Wires one shop gift entry. Its model is placed under the given parent, the caller's existing
 * object is adopted as the view instead of building one, and init is called after both links are
 * set.
 */
using UnityEngine;

public class C_ShopGift : ControlBase {
	
	public V_ShopGift Viewer;
	public M_ShopGift Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ShopGift";
		
		//	建立 "ShopGift" 模型
		GameObject m_shopGiftObj = BuildModel(typeof(M_ShopGift));
		m_shopGiftObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ShopGift)) as M_ShopGift;
		Modeler.Controler = this;
		
		//	建立 "ShopGift" 视角
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ShopGift)) as V_ShopGift;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
