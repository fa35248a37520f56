/*
 * Builds the online-reward model, then its V_OnlineReward view, and links each to the other. It
 * calls init last, so the model can wire the view's buttons. Destroy tears down the model before
 * the base.
 */
using UnityEngine;

public class C_OnlineReward : ControlBase
{
	public V_OnlineReward Viewer;
	public M_OnlineReward Modeler;
	
	override public void Build()
	{
		name = "OnlineReward";
		BuildModel(typeof(M_OnlineReward));
		Modeler = ModelerGameObj.GetComponent(typeof( M_OnlineReward)) as M_OnlineReward;
		Modeler.Controler = this;
		
		BuildView("V_OnlineReward");
		Viewer = ViewerGameObj.GetComponent(typeof( V_OnlineReward)) as V_OnlineReward;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
