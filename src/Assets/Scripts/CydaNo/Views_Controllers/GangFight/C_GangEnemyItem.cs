/*
 * Builds one enemy row. It creates the model, instantiates the view prefab, puts it under _parent
 * at _pos with unit scale, links the view to the model and then initialises the model with the
 * entry and its index. Destroy lets the model clean up before the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_GangEnemyItem : ControlBase
{
	public V_GangEnemyItem Viewer;
	public M_GangEnemyItem Modeler;

	//列表项的视图由预设生成, 放在_parent下的_pos处
	public void Build(Transform _parent, Vector3 _pos, JSONNode _json, int _index)
	{
		name = "GangEnemyItem";
		BuildModel(typeof(M_GangEnemyItem));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GangEnemyItem)) as M_GangEnemyItem;

		BuildView("V_GangEnemyItem");
		Transform t = ViewerGameObj.transform;
		t.parent = _parent;
		t.localPosition = _pos;
		t.localScale = Vector3.one;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GangEnemyItem)) as V_GangEnemyItem;
		Modeler.Viewer = Viewer;
		// init writes to the view's labels, so Viewer must be assigned first.
		Modeler.init(_json, _index);
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
