/*
 * Wraps one soul grid entry. Build creates the model under _parent and uses the view object it is
 * given. It then links model, controller and view and runs the model's init. It defines no Destroy
 * of its own.
 */
using UnityEngine;
using SimpleJSON;


public class C_GeneralsSoulItem : ControlBase
{
	public V_GeneralsSoulItem Viewer;
	public M_GeneralsSoulItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{		
		name = "C_GeneralsSoulItem";
		BuildModel(typeof(M_GeneralsSoulItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_GeneralsSoulItem)) as M_GeneralsSoulItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GeneralsSoulItem)) as V_GeneralsSoulItem;
		Modeler.Viewer = Viewer;	
		Modeler.init();		
	}
}
