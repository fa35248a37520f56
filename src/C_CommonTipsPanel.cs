/*
 * Builds the shared tips popup by creating the M_CommonTipsPanel model and the V_CommonTipsPanel
 * view, linking them, and then initialising the model.
 */
using UnityEngine;

public class C_CommonTipsPanel:ControlBase
{
	public V_CommonTipsPanel Viewer;
	public M_CommonTipsPanel Modeler;
	
	public override void Build()
	{
		this.name = "CommonTipsPanel";
		
		BuildModel(typeof(M_CommonTipsPanel));
		Modeler = ModelerGameObj.GetComponent (typeof(M_CommonTipsPanel)) as M_CommonTipsPanel;
		Modeler.Controler = this;

		BuildView("V_CommonTipsPanel");
		Viewer = ViewerGameObj.GetComponent (typeof(V_CommonTipsPanel)) as V_CommonTipsPanel;
		Modeler.Viewer = Viewer;
		// init adds handlers to Viewer.ConfirmBtn and Viewer.CancelBtn, so it has to come after
		// Modeler.Viewer is assigned.
		Modeler.init ();
	}
}
