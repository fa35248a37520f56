/*
 * Creates the hero-change screen's model and view, gives the model references to this controller
 * and the view, then initializes it.
 */
using UnityEngine;

public class C_ChangeHero:ControlBase 
{

	public V_ChangeHero Viewer;
	public M_ChangeHero Modeler;
	
	public C_ChangeHero() 
	{
	}
	
	public override void Build() 
	{
		name = "ChangeHero";
		BuildModel(typeof(M_ChangeHero));
		Modeler = ModelerGameObj.GetComponent(typeof(M_ChangeHero)) as M_ChangeHero;
		Modeler.Controler = this;
		BuildView("V_ChangeHero");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ChangeHero)) as V_ChangeHero;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy() 
	{
		// Model cleanup runs before the base class's own teardown.
		Modeler.Destroy();
		base.Destroy();
	}
}
