/*
 * Builds the hero strengthening screen, pairing an M_HeroStrength model with its V_HeroStrength
 * view and initializing the model after both links are set.
 */
using UnityEngine;

public class C_HeroStrength : ControlBase 
{
	public V_HeroStrength  Viewer;

	public M_HeroStrength Modeler;

	public C_HeroStrength() 
	{
	}

	public override void Build() 
	{
		name = "heroStrength";
		BuildModel(typeof(M_HeroStrength));
		Modeler = ModelerGameObj.GetComponent<M_HeroStrength>();
		Modeler.Controler = this;
		BuildView("V_HeroStrength");
		Viewer = ViewerGameObj.GetComponent<V_HeroStrength>();
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
