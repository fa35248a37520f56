/*
 * Controls one settlement item. It builds no view itself: it takes a view object from the caller
 * and places the new model object under the given parent before linking and initialising it.
 */
using UnityEngine;

public class C_FightSettlementItem : ControlBase {
	public V_FightSettlementItem Viewer;
	public M_FightSettlementItem Modeler;
	public C_FightSettlementItem()
	{
		
	}
	
	public void Build(GameObject _viewer,Transform _parent) {
		
		this.name = "FightSettlementItem";
		
		GameObject _modelobj = this.BuildModel(typeof(M_FightSettlementItem));
		
		_modelobj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_FightSettlementItem)) as M_FightSettlementItem;
		
		//设置Model字段
		this.Modeler.Controler = this;
		
		// The supplied object must carry a V_FightSettlementItem; otherwise the as-cast yields
		// null and the model gets no view.
		ViewerGameObj = _viewer;
		
		//设置主界面
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_FightSettlementItem)) as V_FightSettlementItem;
				
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
	
}
