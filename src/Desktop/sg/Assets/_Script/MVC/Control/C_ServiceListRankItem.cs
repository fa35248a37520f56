/*
 * Wires one rank row for M_ServiceListRank. The model goes under the given parent, the already
 * cloned row object becomes the view, and init runs after both links are set. Destroy has the
 * model drop its Php_18_20 listener before the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_ServiceListRankItem : ControlBase
{

	public V_ServiceListRankItem Viewer;
	public M_ServiceListRankItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ServiceListRankItem";
		
		//	建立 "ServiceListRankItem" 模型
		GameObject m_obj = BuildModel(typeof(M_ServiceListRankItem));
		m_obj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ServiceListRankItem)) as M_ServiceListRankItem;
		Modeler.Controler = this;

		//	建立 "ServiceListRankItem" 视角

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ServiceListRankItem)) as V_ServiceListRankItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
