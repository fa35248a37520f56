/*
 * Builds the pet bag module. The model is built and linked to this controller, then the "V_PetBag"
 * view is built and handed to the model. Only then does `init` run. `Destroy` shuts the model down
 * before the base teardown.
 */
using UnityEngine;

public class C_PetBag : ControlBase 
{
	public V_PetBag Viewer;
	public M_PetBag Modeler;
	
	public override void Build() 
	{
		name = "PetBag";
		
		BuildModel(typeof(M_PetBag));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetBag)) as M_PetBag;
		Modeler.Controler = this;
		
		BuildView("V_PetBag");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetBag)) as V_PetBag;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
