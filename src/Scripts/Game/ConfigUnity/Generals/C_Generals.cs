/*
 * Builds model and view components, gives the model references to this controller and view, then
 * initializes it; show and Destroy forward to the model.
 */
using UnityEngine;
using SimpleJSON;

/*
 * 武将
 * */
public class C_Generals : ControlBase
{	
	public V_Generals Viewer;
	public M_Generals Modeler;
	
	public override void Build()
	{
		name = "Generals";
		
		BuildModel(typeof(M_Generals));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Generals)) as M_Generals;
		Modeler.Controler = this;
		BuildView("V_Generals");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_Generals)) as V_Generals;
		Modeler.Viewer = Viewer;
		
		// Called last so the model already holds both references.
		Modeler.init();
	}
	
	public void HeroInfoClose()
	{
		_root.MVCManagerInc.del_control("C_HeroInfo");
	}
	
	public override void show()
	{
		if (ViewerGameObj != null)
		{
			ViewerGameObj.SetActive(true);
			Modeler.Show();
		}
	}
	
	public override void Destroy()
	{
		// Model cleanup runs before the base teardown.
		Modeler.Destroy();
		base.Destroy();
	}
}
