/*
 * Creates the PK rules model and its V_PKDescription view and points them at each other. init runs
 * last so the close button can be wired. Destroy clears the model before the base.
 */
using UnityEngine;

public class C_PKDescription : ControlBase
{
	public V_PKDescription Viewer;
	public M_PKDescription Modeler;
	
	override public void Build()
	{
		name = "PKDescription";
		BuildModel(typeof(M_PKDescription));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PKDescription)) as M_PKDescription;
		Modeler.Controler = this;
		
		BuildView("V_PKDescription");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PKDescription)) as V_PKDescription;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
