/*
 * Builds the trial tower screen: it creates the model and links it to this controller, then builds
 * the named view and hands its viewer to the model. init runs last, once both links are in place.
 */
using UnityEngine;

public class C_TrialTower : ControlBase
{
	public V_TrialTower Viewer = null;
	public M_TrialTower Modeler = null;
	
	// Use this for initialization
	public override void Build(){
		name = "TrialTower";
		BuildModel (typeof(M_TrialTower));
		Modeler = ModelerGameObj.GetComponent (typeof(M_TrialTower)) as M_TrialTower;
		Modeler.Controler = this;
		
		BuildView ("V_TrialTower");
		Viewer = ViewerGameObj.GetComponent (typeof(V_TrialTower)) as V_TrialTower;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	//destroy 废弃对象
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy ();
	}
}
