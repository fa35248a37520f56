/*
 * Builds the PK silver pool model and its view and cross-links them. It calls init only once
 * Viewer is set. Destroy lets the model clean up before base teardown.
 */
using UnityEngine;

public class C_PKSilverPool : ControlBase
{
	public V_PKSilverPool Viewer;
	public M_PKSilverPool Modeler;
	
	override public void Build()
	{
		name = "PKSilverPool";
		BuildModel(typeof(M_PKSilverPool));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKSilverPool)) as M_PKSilverPool;
		Modeler.Controler = this;
		
		BuildView("V_PKSilverPool");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKSilverPool)) as V_PKSilverPool;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
