/*
 * Controller for one task row. Unlike C_Task, it reuses a view object the caller already
 * instantiated and places the M_TaskItem model under the given parent. It links model and view and
 * runs init, after which the caller fills the row.
 */
using UnityEngine;

public class C_TaskItem : ControlBase
{
	public V_TaskItem Viewer;
	public M_TaskItem Modeler;
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		this.name = "TaskItem";
		GameObject moder = BuildModel(typeof(M_TaskItem));
		moder.transform.parent = _parent;
		Modeler = ((GameObject)ModelerGameObj).GetComponent(typeof(M_TaskItem)) as M_TaskItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ((GameObject)ViewerGameObj).GetComponent(typeof(V_TaskItem)) as V_TaskItem;
		
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
