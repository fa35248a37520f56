/*
 * Builds one gang fight row. It creates the model and links it back to this controller,
 * instantiates the view prefab under _parent at _pos with unit scale, and hands the view to the
 * model. Destroy runs the model's cleanup before the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_GangFightItem : ControlBase
{
	public V_GangFightItem Viewer;
	public M_GangFightItem Modeler;

	//列表项的视图由预设生成, 放在_parent下的_pos处
	public void Build(Transform _parent, Vector3 _pos, JSONNode _json, int _index)
	{
		name = "GangFightItem";
		BuildModel(typeof(M_GangFightItem));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GangFightItem)) as M_GangFightItem;
		Modeler.Controller = this;

		BuildView("V_GangFightItem");
		Transform t = ViewerGameObj.transform;
		t.parent = _parent;
		t.localPosition = _pos;
		t.localScale = Vector3.one;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GangFightItem)) as V_GangFightItem;
		Modeler.Viewer = Viewer;
		// init runs last because it needs both Viewer and Controller set on the model.
		Modeler.init(_json, _index);
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
