/*
 * Wraps one pet entry around a view object the caller already owns. The model is created under the
 * given parent and linked to controller and view, and then initialised. `Destroy` releases the
 * model before the base.
 */
using UnityEngine;

public class C_PetItem : ControlBase 
{
	public V_PetItem Viewer;
	public M_PetItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "PetItem";
		
		GameObject ModelerObj = BuildModel(typeof(M_PetItem));
		ModelerObj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetItem)) as M_PetItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetItem)) as V_PetItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
