/*
 * Builds the pet list module: model, linked back to this controller, then the "V_PetList" view,
 * then `init`. `Destroy` tears down the model before the base.
 */
using UnityEngine;

public class C_PetList : ControlBase 
{
	public V_PetList Viewer;
	public M_PetList Modeler;
	
	public override void Build() 
	{
		name = "PetList";
		
		BuildModel(typeof(M_PetList));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetList)) as M_PetList;
		Modeler.Controler = this;
		
		BuildView("V_PetList");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetList)) as V_PetList;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
