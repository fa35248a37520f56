/*
 * Attaches a reward-choice model to an already existing view object rather than loading a view:
 * the model GameObject goes under _parent and is linked with this controller and the view, and
 * only then is it initialised.
 */
using UnityEngine;
public class C_ChooseInReward : ControlBase
{
	public M_ChooseInReward Modeler;
	public V_ChooseInReward Viewer;
	
	public void Build(GameObject _viewer, Transform _parent) {
		name = "ChooseInReward"; 
		GameObject model = BuildModel(typeof(M_ChooseInReward));
		model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_ChooseInReward)) as M_ChooseInReward; 
        Modeler.Controler = this;
		 
		ViewerGameObj = _viewer;
	
		Viewer = ViewerGameObj.GetComponent (typeof(V_ChooseInReward)) as V_ChooseInReward;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
