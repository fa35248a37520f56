/*
 * Sets up the line-up screen the same way: it creates the model, then the view, cross-links them,
 * initialises the model and tears the model down on destroy.
 */
using UnityEngine;

public class C_LineUp : ControlBase
{
	public V_LineUp Viewer;
	public M_LineUp Modeler;
	public override void Build()
	{
		name = "LineUp";
		BuildModel(typeof(M_LineUp));
		// The as cast leaves Modeler null if ModelerGameObj has no M_LineUp component.
		Modeler = ModelerGameObj.GetComponent (typeof(M_LineUp)) as M_LineUp;
		Modeler.Controler = this;
		BuildView("V_LineUp");
		Viewer = ViewerGameObj.GetComponent(typeof(V_LineUp)) as V_LineUp;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
