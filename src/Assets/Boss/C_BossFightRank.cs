/*
 * Builds one boss ranking row around a view object supplied by the caller, parenting the new model
 * under _parent. Unlike C_BossDrop, it calls the model's init once the view is linked. Destroy
 * runs the model's cleanup before the base teardown.
 */
using UnityEngine;

public class C_BossFightRank : ControlBase {
	
	public V_BossFightRank Viewer;
	public M_BossFightRank Modeler;
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "BossRankItem";
		GameObject newgo = BuildModel(typeof(M_BossFightRank));
		
		newgo.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_BossFightRank)) as M_BossFightRank;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_BossFightRank)) as V_BossFightRank;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
