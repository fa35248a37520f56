/*
 * Sets up one reward row. It creates a model under the given parent, but reuses a viewer
 * GameObject the caller already has instead of building a new view.
 */
using UnityEngine;

public class C_TotalLoginRewardItem:ControlBase
{
	public V_TotalLoginRewardItem Viewer;
	public M_TotalLoginRewardItem Modeler;

	public void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "TotalLoginRewardItem";

		// The GameObject that BuildModel returns is reparented under _parent, so the model sits in
		// the caller's hierarchy next to its row.
		GameObject _model = BuildModel(typeof(M_TotalLoginRewardItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TotalLoginRewardItem)) as M_TotalLoginRewardItem;
		Modeler.Controler = this;

		// Assigns the caller's viewer directly in place of BuildView, so _viewer must already
		// carry a V_TotalLoginRewardItem component.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_TotalLoginRewardItem)) as V_TotalLoginRewardItem;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
