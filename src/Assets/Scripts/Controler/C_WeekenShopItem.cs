/*
 * Builds one weekend-shop reward cell. It creates the model under the given parent, attaches the
 * already-instantiated view object passed in, links the model to that view, and then calls init.
 */
using UnityEngine;

public class C_WeekenShopItem : ControlBase
{
	//view
	public V_WeekenShopItem Viewer;
	public M_WeekenShopItem Modeler;
	
	public C_WeekenShopItem ()
	{

	}

	public void Build (GameObject _viewer, Transform _parent)
	{
		this.name = "WeekenShopItem";
		
		GameObject go_modeler = BuildModel (typeof(M_WeekenShopItem));
		go_modeler.transform.parent = _parent;
		Modeler = (M_WeekenShopItem)ModelerGameObj.GetComponent (typeof(M_WeekenShopItem));
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = (V_WeekenShopItem)ViewerGameObj.GetComponent (typeof(V_WeekenShopItem));
		
		// The view link has to exist before init, because init hooks up the view's icon button.
		Modeler.Viewer = this.Viewer;
		Modeler.init ();
	}
}
