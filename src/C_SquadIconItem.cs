/*
 * Wires one squad icon slot: the caller passes the view object, a parent for the model, and the
 * slot index given to the model's init; hero, state and selection-border updates are forwarded to
 * the model.
 */
using UnityEngine;

public class C_SquadIconItem : ControlBase 
{

	public V_SquadIconItem Viewer;
	public M_SquadIconItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent, int index) 
	{
		name = "SquadIconItem";
		GameObject _model = BuildModel(typeof(M_SquadIconItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_SquadIconItem)) as M_SquadIconItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_SquadIconItem)) as V_SquadIconItem;
		Modeler.Viewer = Viewer;
		Modeler.init(index);
	}

	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}

	public void SetInfo(Hero hero, int state) 
	{
		Modeler.SetInfo(hero, state);
	}

	public void SetSelectedBorder(int _id) 
	{
		Modeler.SetSelectedBorder(_id);
	}
}
