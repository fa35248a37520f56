/*
 * Wires up the buy-count confirmation popup: it creates the M_BuyCountTips model, then the
 * V_BuyCountTips view, and links the two.
 */
using UnityEngine;

public class C_BuyCountTips:ControlBase
{
	public V_BuyCountTips Viewer;
	public M_BuyCountTips Modeler;
	
	public override void Build()
	{
		this.name = "BuyCountTips";
		
		BuildModel(typeof(M_BuyCountTips));
		Modeler = ModelerGameObj.GetComponent (typeof(M_BuyCountTips)) as M_BuyCountTips;
		Modeler.Controler = this;

		BuildView("V_BuyCountTips");
		Viewer = ViewerGameObj.GetComponent (typeof(V_BuyCountTips)) as V_BuyCountTips;
		Modeler.Viewer = Viewer;
		// init runs last because it attaches click handlers to the Viewer's buttons, so Viewer
		// must already be set.
		Modeler.init ();
	}
}
