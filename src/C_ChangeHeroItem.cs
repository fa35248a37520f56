/*
 * Wires one hero entry in a hero-change list: the caller supplies an already created view object,
 * and this controller adds a model under the given parent and forwards hero data to it.
 */
using UnityEngine;

public class C_ChangeHeroItem : ControlBase 
{

	public V_ChangeHeroItem Viewer;
	public M_ChangeHeroItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent) 
	{
		name = "ChangeHeroItem";
		GameObject _model = BuildModel(typeof(M_ChangeHeroItem));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ChangeHeroItem)) as M_ChangeHeroItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ChangeHeroItem)) as V_ChangeHeroItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}

	public void SetInfo(Hero hero) 
	{
		Modeler.SetInfo(hero);
	}
}
