/*
 * Wires one ranking row: Build creates a model object under the given parent, links the model to
 * this controller, takes the view from the supplied GameObject and hands it to the model.
 */
using UnityEngine;
using SimpleJSON;

public class C_RankingItem:ControlBase
{
	//view
	public V_RankingItem Viewer = null;
	
	public M_RankingItem Modeler = null;
	//---------------------build-----------------
	public void Build(GameObject _viewer,Transform _parent){
		name = "RankingItem";
		
		GameObject go_model = BuildModel(typeof(M_RankingItem));
		go_model.transform.parent = _parent;
		
		Modeler = (M_RankingItem)ModelerGameObj.GetComponent(typeof(M_RankingItem));
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		
		Viewer = (V_RankingItem)ViewerGameObj.GetComponent(typeof(V_RankingItem));
		
		Modeler.Viewer = Viewer;
		
		// init runs last, after both Controler and Viewer have been assigned on the model.
		Modeler.init();
	}
}
