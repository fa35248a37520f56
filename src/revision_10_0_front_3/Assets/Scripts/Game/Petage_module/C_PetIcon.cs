/*
 * Wraps one pet icon. The caller supplies an existing view object and a parent. The model is
 * parented under that parent and cross-linked with controller and view before `init`. `Destroy`
 * releases the model first.
 */
using UnityEngine;

public class C_PetIcon : ControlBase 
{
	public V_PetIcon Viewer;
	public M_PetIcon Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "PetIcon";
		
		GameObject ModelerObj = BuildModel(typeof(M_PetIcon));
		ModelerObj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetIcon)) as M_PetIcon;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetIcon)) as V_PetIcon;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
