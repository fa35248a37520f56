/*
 * Builds the player info popup: creates the M_IconInfo model and V_IconInfo view and links them
 * before init, which reads Viewer; Destroy unregisters the model's events first.
 */
using UnityEngine;

public class C_IconInfo : ControlBase 
{
	public V_IconInfo Viewer;
	public M_IconInfo Modeler;
	
	public override void Build()
    {
		name = "IconInfo";
		BuildModel(typeof(M_IconInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_IconInfo)) as M_IconInfo ;
		Modeler.Controler = this;
		BuildView("V_IconInfo");
		Viewer = ViewerGameObj.GetComponent(typeof(V_IconInfo)) as V_IconInfo;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
    {
		Modeler.Destroy();
		base.Destroy();
	}
	
}
