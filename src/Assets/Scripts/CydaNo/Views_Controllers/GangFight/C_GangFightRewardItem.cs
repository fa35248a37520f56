/*
 * Builds one gang fight reward row. It creates the model and points it back to this controller,
 * instantiates the view prefab under _parent at _pos with unit scale, and gives the view to the
 * model before init. Destroy runs the model's Destroy before the base one.
 */
using UnityEngine;
using SimpleJSON;

public class C_GangFightRewardItem : ControlBase
{
	public V_GangFightRewardItem Viewer;
	public M_GangFightRewardItem Modeler;

	//列表项的视图由预设生成, 放在_parent下的_pos处
	public void Build(Transform _parent, Vector3 _pos, JSONNode _json, int _index)
	{
		name = "GangFightRewardItem";
		BuildModel(typeof(M_GangFightRewardItem));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GangFightRewardItem)) as M_GangFightRewardItem;
		Modeler.Controller = this;

		BuildView("V_GangFightRewardItem");
		Transform t = ViewerGameObj.transform;
		t.parent = _parent;
		t.localPosition = _pos;
		t.localScale = Vector3.one;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GangFightRewardItem)) as V_GangFightRewardItem;
		Modeler.Viewer = Viewer;
		// The model gets its entry json and index only after the view is attached.
		Modeler.init(_json, _index);
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
