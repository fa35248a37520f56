/*
 * Drives the squad screen in two modes: Build pairs M_Squad with V_Squad, while
 * BuildViewOtherSquad pairs M_ViewOtherSquad with the V_ViewOtherSquad prefab. Both modes write
 * the same ModelerGameObj and ViewerGameObj fields, so DestroyViewOtherSquad removes whichever
 * objects were built last.
 */
using UnityEngine;

public class C_Squad:ControlBase 
{

	public V_Squad Viewer;
	public M_Squad Modeler;
	public M_ViewOtherSquad ViewOtherModeler;

	public C_Squad() 
	{
	}
	
	public override void Build() 
	{
		name = "C_Squad";
		BuildModel(typeof(M_Squad));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Squad)) as M_Squad;
		Modeler.Controler = this;
		BuildView("V_Squad");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Squad)) as V_Squad;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public void BuildViewOtherSquad() 
	{
		name = "C_ViewOtherSquad";
		BuildModel(typeof(M_ViewOtherSquad));
		ViewOtherModeler = ModelerGameObj.GetComponent(typeof(M_ViewOtherSquad)) as M_ViewOtherSquad;
		ViewOtherModeler.Controler = this;
		BuildView("V_ViewOtherSquad");
		// The other-squad prefab is read through its V_Squad component, and this overwrites
		// Viewer.
		Viewer = ViewerGameObj.GetComponent(typeof(V_Squad)) as V_Squad;
		ViewOtherModeler.Viewer = Viewer;
		ViewOtherModeler.init();
	}

	public void DestroyViewOtherSquad() 
	{
		ViewOtherModeler.Destroy();
		UnityEngine.Object.Destroy(ViewerGameObj.gameObject);
		UnityEngine.Object.Destroy(ModelerGameObj.gameObject);
	}

	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}
	
	public override void show() 
	{
		if (ViewerGameObj != null) 
		{
			ViewerGameObj.SetActive(true);
			Modeler.Show();
		}
	}
}
