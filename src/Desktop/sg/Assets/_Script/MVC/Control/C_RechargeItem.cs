/*
 * Wires one recharge row. Its model is created under the given parent, and the caller's existing
 * view object is adopted instead of building one. The two are linked and Modeler.init is called
 * last.
 */
using UnityEngine;

public class C_RechargeItem : ControlBase
{
	
	public V_RechargeItem Viewer;
	public M_RechargeItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "RechargeItem";
		
		//	建立 "RechargeItem" 模型
		GameObject m_rechargeItemObj = BuildModel(typeof(M_RechargeItem));
		m_rechargeItemObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_RechargeItem)) as M_RechargeItem;
		Modeler.Controler = this;

		//	建立 "RechargeItem" 视角
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_RechargeItem)) as V_RechargeItem; 
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
