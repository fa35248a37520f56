/*
 * Builds the PK fight result model and its V_PkFightResult view and links them. init runs after
 * both are set. On Destroy the model is cleaned up first.
 */
using UnityEngine;

public class C_PkFightResult : ControlBase
{
	public V_PkFightResult Viewer;
	public M_PkFightResult Modeler;
	
	override public void Build()
	{
		name = "PkFightResult";
		BuildModel(typeof(M_PkFightResult));
		Modeler = ModelerGameObj.GetComponent(typeof( M_PkFightResult)) as M_PkFightResult;
		Modeler.Controler = this;
		
		BuildView("V_PkFightResult");
		Viewer = ViewerGameObj.GetComponent(typeof( V_PkFightResult)) as V_PkFightResult;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	override public void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy();
	}
}
