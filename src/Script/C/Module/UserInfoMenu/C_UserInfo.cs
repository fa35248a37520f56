/*
 * Builds the user-info module. It creates the model and then the view, and links them to each
 * other and to this controller before calling init.
 */
using UnityEngine;
using SimpleJSON;
public class C_UserInfo : ControlBase {
	
	public V_UserInfo Viewer;
	public M_UserInfo Modeler;
	
	public override void Build(){
		name = "UserInfo";
		BuildModel (typeof(M_UserInfo));
		Modeler = ModelerGameObj.GetComponent (typeof(M_UserInfo)) as M_UserInfo;
		Modeler.Controler = this;
		
		BuildView("V_UserInfo");
		Viewer = ViewerGameObj.GetComponent (typeof(V_UserInfo)) as V_UserInfo;
		Modeler.Viewer = Viewer;

		Modeler.init();
	}

	public override void Destroy (){
		Modeler.Destroy();
		base.Destroy();
	}
}
