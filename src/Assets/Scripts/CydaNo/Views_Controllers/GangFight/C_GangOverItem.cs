/*
 * Builds one gang result row. It creates the model and points it back to this controller,
 * instantiates the view prefab under _parent at _pos with unit scale, and passes the view to the
 * model. Destroy runs the model's cleanup before the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_GangOverItem : ControlBase
{
	public V_GangOverItem Viewer;
	public M_GangOverItem Modeler;

	//列表项的视图由预设生成, 放在_parent下的_pos处
	public void Build(Transform _parent, Vector3 _pos, JSONNode _json, int _index)
	{
		name = "GangOverItem";
		BuildModel(typeof(M_GangOverItem));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GangOverItem)) as M_GangOverItem;
		Modeler.Controller = this;

		BuildView("V_GangOverItem");
		Transform t = ViewerGameObj.transform;
		t.parent = _parent;
		t.localPosition = _pos;
		t.localScale = Vector3.one;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GangOverItem)) as V_GangOverItem;
		Modeler.Viewer = Viewer;
		// init comes last so the model already has its view and controller.
		Modeler.init(_json, _index);
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
