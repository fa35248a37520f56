/*
 * Builds the limit-hero screen by creating the model, linking it back to this controller, creating
 * the view and handing it to the model, and then calling init; Destroy tears the model down before
 * the base teardown.
 */
using UnityEngine;
public class C_LimitHero : ControlBase
{
	public V_LimitHero Viewer;
	public M_LimitHero Modeler ;
	
	public override void Build()
	{
		name = "LimitHero";
		BuildModel(typeof(M_LimitHero));
		Modeler =  ModelerGameObj.GetComponent(typeof(M_LimitHero)) as M_LimitHero;
		Modeler.Controler = this;
		BuildView("V_LimitHero");
		Viewer =  ViewerGameObj.GetComponent(typeof(V_LimitHero)) as V_LimitHero;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{

		Modeler.Destroy();
		
		base.Destroy();
		
	}
}  
