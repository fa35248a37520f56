/*
 * Builds the hero information screen: model first, then the view, then init once the model holds
 * both this controller and the view.
 */
using UnityEngine;

public class C_HeroInfo:ControlBase 
{

	public V_HeroInfo Viewer;
	public M_HeroInfo Modeler;
	
	public C_HeroInfo() 
	{
	}
	
	public override void Build() 
	{
		name = "HeroInfo";
		BuildModel(typeof(M_HeroInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_HeroInfo)) as M_HeroInfo;
		Modeler.Controler = this;
		BuildView("V_HeroInfo");
		Viewer = ViewerGameObj.GetComponent(typeof(V_HeroInfo)) as V_HeroInfo;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
