/*
 * Builds the "not enough" popup in two stages: Build creates only the model, whose init subscribes
 * to server replies and asks for the shop list. showView builds the view later.
 */
using UnityEngine;

public class C_NotEnoughTips:ControlBase
{
	public V_NotEnoughTips Viewer;
	public M_NotEnoughTips Modeler;
	
	public override void Build()
	{
		this.name = "NotEnoughTips";
		BuildModel(typeof(M_NotEnoughTips));
		Modeler = ModelerGameObj.GetComponent (typeof(M_NotEnoughTips)) as M_NotEnoughTips;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	/// <summary>
	/// Called from M_NotEnoughTips.Php_12_1 only after a matching shop item is found; the button
	/// listeners can only be added once the view exists.
	/// </summary>
	public void showView(){
		BuildView("V_NotEnoughTips");
		Viewer = ViewerGameObj.GetComponent (typeof(V_NotEnoughTips)) as V_NotEnoughTips;
		Modeler.Viewer = Viewer;
		Modeler.addEventListener ();
	}
	public override void Destroy()
	{
		// Lets the model drop its three event subscriptions before the base teardown runs.
		Modeler.Destroy ();
		base.Destroy ();
	}
}
