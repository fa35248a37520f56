/*
 * Builds the task screen. It creates the M_Task model, loads the V_Task view, links the view
 * before calling init (which needs it), and lets init request the list. Destroy removes the
 * model's event subscriptions before the base cleanup.
 */
using UnityEngine;

public class C_Task : ControlBase 
{
	public V_Task Viewer;
	public M_Task Modeler;
	
	public override void Build ()
	{
		this.name = "Task";
		BuildModel(typeof(M_Task));
		Modeler = ((GameObject)ModelerGameObj).GetComponent(typeof(M_Task)) as M_Task;
		Modeler.Controler = this;
		
		BuildView ("V_Task");
		Viewer = ((GameObject)ViewerGameObj).GetComponent(typeof(V_Task)) as V_Task;
		
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
