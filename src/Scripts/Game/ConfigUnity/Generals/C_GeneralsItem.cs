/*
 * Wraps one hero grid entry. Build creates the model under _parent and uses the view object it is
 * given instead of building one. It then links model, controller and view and runs the model's
 * init. Destroy tears down the model before the base.
 */
using UnityEngine;
using SimpleJSON;


public class C_GeneralsItem : ControlBase
{
	public V_GeneralsItem Viewer;
	public M_GeneralsItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{		
		name = "C_GeneralsItem";
		BuildModel(typeof(M_GeneralsItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_GeneralsItem)) as M_GeneralsItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GeneralsItem)) as V_GeneralsItem;
		Modeler.Viewer = Viewer;	
		Modeler.init();		
	}
	
	
	public void setViewActive(bool show)
	{
		Viewer.gameObject.SetActive(show);
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
	
}
