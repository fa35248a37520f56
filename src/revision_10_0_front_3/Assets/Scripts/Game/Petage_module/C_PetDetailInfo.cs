/*
 * Builds the pet detail-info module: model first, back-linked to this controller, then the
 * "V_PetDetailInfo" view given to the model, then `init`. `Destroy` releases the model before the
 * base class.
 */
using UnityEngine;

public class C_PetDetailInfo : ControlBase 
{
	public V_PetDetailInfo Viewer;
	public M_PetDetailInfo Modeler;
	
	public override void Build() 
	{
		name = "PetDetailInfo";
		
		BuildModel(typeof(M_PetDetailInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetDetailInfo)) as M_PetDetailInfo;
		Modeler.Controler = this;
		
		BuildView("V_PetDetailInfo");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PetDetailInfo)) as V_PetDetailInfo;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
