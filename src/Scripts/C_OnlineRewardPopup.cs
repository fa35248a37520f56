/*
 * Builds the reward popup's model and V_OnlineRewardPopup view and cross-links them. init runs
 * only after Viewer is set, because it registers the view's buttons and the 37-2 reply listener.
 * Destroy lets the model unregister before base teardown.
 */
using UnityEngine;

public class C_OnlineRewardPopup : ControlBase
{
	public V_OnlineRewardPopup Viewer;
	public M_OnlineRewardPopup Modeler;
	
	override public void Build()
	{
		name = "OnlineRewardPopup";
		BuildModel(typeof(M_OnlineRewardPopup));
		Modeler = ModelerGameObj.GetComponent(typeof( M_OnlineRewardPopup)) as M_OnlineRewardPopup;
		Modeler.Controler = this;
		
		BuildView("V_OnlineRewardPopup");
		Viewer = ViewerGameObj.GetComponent(typeof( V_OnlineRewardPopup)) as V_OnlineRewardPopup;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
