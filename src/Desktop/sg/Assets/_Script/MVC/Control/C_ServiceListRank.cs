/*
 * Builds the rank list model and its "V_ServiceListRank" view, links them and calls init, which
 * subscribes to the rank reply and requests it. Destroy first has the model unsubscribe, then runs
 * the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_ServiceListRank : ControlBase
{	
	public V_ServiceListRank Viewer;
	public M_ServiceListRank Modeler;

	public override void Build()
	{
		name = "ServiceListRank";
		
		//	建立 "ServiceListRank" 模型
		BuildModel(typeof(M_ServiceListRank));		
		Modeler = ModelerGameObj.GetComponent(typeof(M_ServiceListRank)) as M_ServiceListRank;
		Modeler.Controler = this;
		
		//	建立 "ServiceListRank" 视角
		BuildView("V_ServiceListRank");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ServiceListRank)) as V_ServiceListRank;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
