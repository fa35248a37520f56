/*
 * Wraps one pet skill entry around a view object the caller provides. The model is parented under
 * the given transform and linked both ways, and `init` runs once both links exist. `Destroy`
 * releases the model first.
 */
using UnityEngine;

public class C_PetSkillItem : ControlBase 
{
	public V_PetSkillItem Viewer;
	public M_PetSkillItem Modeler;

	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "PetSkillItem";
		
		GameObject ModelerObj = BuildModel(typeof(M_PetSkillItem));
		ModelerObj.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetSkillItem)) as M_PetSkillItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetSkillItem)) as V_PetSkillItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
	
	public void setViewActive(bool flag)
	{
		// Shows or hides the entry through the legacy `GameObject.active` property.
		Viewer.gameObject.active = flag;
	}
}
