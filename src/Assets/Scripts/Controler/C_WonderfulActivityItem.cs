/*
 * Wires one activity-list button around a view object that already exists. Build stops after
 * linking the model and view, so the caller must call the model's init, which needs the entry's
 * id, name and icons.
 */
using UnityEngine;

public class C_WonderfulActivityItem : ControlBase
{
	//view
	public V_WonderfulActivityItem Viewer;
	public M_WonderfulActivityItem Modeler;
	
	public C_WonderfulActivityItem ()
	{

	}

	public void Build (GameObject _viewer, Transform _parent)
	{
		this.name = "WonderfulActivityItem";
		
		GameObject go_modeler = BuildModel (typeof(M_WonderfulActivityItem));
		go_modeler.transform.parent = _parent;
		Modeler = (M_WonderfulActivityItem)ModelerGameObj.GetComponent (typeof(M_WonderfulActivityItem));
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = (V_WonderfulActivityItem)ViewerGameObj.GetComponent (typeof(V_WonderfulActivityItem));
		
		Modeler.Viewer = this.Viewer;
	}
}
