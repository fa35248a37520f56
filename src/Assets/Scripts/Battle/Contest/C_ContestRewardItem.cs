/*
 * Wires one reward row. Build creates the model under the given parent and takes a view object
 * supplied by the caller. It links model and view both ways and calls init only after both links
 * are set.
 */
using UnityEngine;

public class C_ContestRewardItem : ControlBase
{
	public V_ContestRewardItem Viewer ;
	public M_ContestRewardItem Modeler ;
	/// <summary>
	/// 创建界面
	/// </summary>
	public void Build(GameObject _viewer,Transform _parent){
		name = "ContestRewardItem" ;
		
		//创建Model
		GameObject m = BuildModel(typeof(M_ContestRewardItem)) ;
		m.transform.parent = _parent ;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ContestRewardItem)) as M_ContestRewardItem;
		Modeler.Controler = this ;
		
		//创建View
		ViewerGameObj = _viewer ;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ContestRewardItem)) as V_ContestRewardItem;
		Modeler.Viewer = Viewer ;
		
		//开始初始化
		Modeler.init () ;
	}
}
