/*
 * Builds one trial reward entry: it creates the model under the given parent and links model and
 * controller both ways. Destroy tears down the model before the base cleanup.
 */
using UnityEngine;

public class C_TrialRewardItem : ControlBase
{
	public V_TrialRewardItem Viewer = null;
	public M_TrialRewardItem Modeler = null;
	
	// Use this for initialization
	public void Build(GameObject _viewer, Transform _parent){
		name = "TrialRewardItem";
		GameObject modelObj = BuildModel (typeof(M_TrialRewardItem));
		modelObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TrialRewardItem)) as M_TrialRewardItem;
		Modeler.Controler = this;

		// The viewer object is passed in by the caller, not built here.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_TrialRewardItem)) as V_TrialRewardItem;
		Modeler.Viewer = Viewer;
	}
	
	//destroy 废弃对象
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy ();
	}
}
