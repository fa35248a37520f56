/*
 * Build creates and parents the model, links it with this controller and the passed view, and then
 * calls Modeler.init once both links are in place.
 */
using UnityEngine;

public class C_MysticalPeopleItem : ControlBase
{
	public V_MysticalPeopleItem Viewer;
	public M_MysticalPeopleItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "MysticalPeopleItem";
		
		GameObject _gobj = BuildModel(typeof(M_MysticalPeopleItem));
		_gobj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_MysticalPeopleItem)) as M_MysticalPeopleItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_MysticalPeopleItem)) as V_MysticalPeopleItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
