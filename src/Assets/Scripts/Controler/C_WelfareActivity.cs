/*
 * Builds the welfare activity screen. It creates the model, loads the V_WelfareActivity view,
 * links the two together, and calls init, which requests the activity data.
 */
using UnityEngine;

public class C_WelfareActivity : ControlBase
{
	//view
	public V_WelfareActivity Viewer;
	public M_WelfareActivity Modeler;
	
	public C_WelfareActivity ()
	{

	}

	public override void Build ()
	{
		this.name = "WelfareActivity";
		this.BuildModel (typeof(M_WelfareActivity));
		Modeler = (M_WelfareActivity)ModelerGameObj.GetComponent (typeof(M_WelfareActivity));
		Modeler.Controler = this;
		this.BuildView ("V_WelfareActivity");
		Viewer = (V_WelfareActivity)ViewerGameObj.GetComponent (typeof(V_WelfareActivity));
		// This is set before init so that the reply handler can fill the view's labels.
		Modeler.Viewer = this.Viewer;
		Modeler.init ();
	}
}
