/*
 * Builds the pet skill-preview module: create the model, link it to this controller, build the
 * "V_PetSkillPreview" view, give it to the model and call `init`. `Destroy` frees the model first.
 */
using UnityEngine;

public class C_PetSkillPreview : ControlBase 
{
	public V_PetSkillPreview Viewer;
	public M_PetSkillPreview Modeler;
	
	public override void Build() 
	{
		name = "PetSkillPreview";
		
		BuildModel(typeof(M_PetSkillPreview));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetSkillPreview)) as M_PetSkillPreview;
		Modeler.Controler = this;
		
		BuildView("V_PetSkillPreview");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetSkillPreview)) as V_PetSkillPreview;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
