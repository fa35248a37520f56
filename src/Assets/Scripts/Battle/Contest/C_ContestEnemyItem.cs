/*
 * Wires one enemy row of the contest screen. Build creates a model object under the given parent
 * and takes a view object from the caller instead of building one. It then links the model to this
 * controller, to the view and to the parent contest model, and calls init last.
 */
using UnityEngine;

public class C_ContestEnemyItem : ControlBase
{
	public V_ContestEnemyItem Viewer ;
	public M_ContestEnemyItem Modeler ;
	/// <summary>
	/// 创建界面
	/// </summary>
	public void Build(GameObject _viewer,Transform _parent,M_Contest _parentModel){
		name = "ContestEnemyItem" ;
		//创建Model
		GameObject m = BuildModel(typeof(M_ContestEnemyItem)) ;
		m.transform.parent = _parent ;
		// The model is read back from ModelerGameObj; the returned object m is only used for
		// parenting.
		Modeler = ModelerGameObj.GetComponent(typeof(M_ContestEnemyItem)) as M_ContestEnemyItem;
		Modeler.Controler = this ;
		Modeler.ParentModeler = _parentModel;
		//创建View
		ViewerGameObj = _viewer ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ContestEnemyItem)) as V_ContestEnemyItem;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}
}
