/*
 * Builds the activity list screen from its model and the V_WonderfulActivity view, then
 * initialises the model; Destroy tears down both.
 */
using UnityEngine;

public class C_WonderfulActivity : ControlBase
{
	//view
	public V_WonderfulActivity Viewer;
	public M_WonderfulActivity Modeler;

	public C_WonderfulActivity ()
	{

	}

	public override void Build ()
	{
		this.name = "WonderfulActivity";
		this.BuildModel (typeof(M_WonderfulActivity));
		Modeler = (M_WonderfulActivity)ModelerGameObj.GetComponent (typeof(M_WonderfulActivity));
		Modeler.Controler = this;
		this.BuildView ("V_WonderfulActivity");
		Viewer = (V_WonderfulActivity)ViewerGameObj.GetComponent (typeof(V_WonderfulActivity));
		
		Modeler.Viewer = this.Viewer;
		Modeler.init ();
	}

	/// <summary>
	/// The model releases its own resources first, and only then does the base tear down the
	/// controller.
	/// </summary>
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
