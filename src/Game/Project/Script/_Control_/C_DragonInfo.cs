/*
 * Builds the dragon info model, loads the V_DragonInfo view and links the two before init. Destroy
 * lets the model clean up first, then the base teardown runs.
 */
using UnityEngine;

public class C_DragonInfo : ControlBase
{
	public V_DragonInfo Viewer;
	public M_DragonInfo Modeler;
	
	public override void Build()
	{
		name = "DragonInfo";
		BuildModel(typeof(M_DragonInfo));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_DragonInfo)) as M_DragonInfo);
		Modeler.Controler = this;
		BuildView("V_DragonInfo");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_DragonInfo)) as V_DragonInfo);
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
