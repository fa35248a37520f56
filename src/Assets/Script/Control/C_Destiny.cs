/*
 * Builds the destiny model and its "V_Destiny" view, links both ways, then calls init last.
 * Destroy lets the model unregister its events before the base teardown.
 */
using UnityEngine;

public class C_Destiny : ControlBase
{
	public V_Destiny Viewer;
	public M_Destiny Modeler;

	public C_Destiny ()
	{
	}

	public override void Build()
	{
		name = "Destiny";
		BuildModel (typeof(M_Destiny));
		Modeler = ModelerGameObj.GetComponent (typeof(M_Destiny)) as M_Destiny;
		Modeler.Controler = this;

		BuildView ("V_Destiny");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Destiny)) as V_Destiny;
		Modeler.Viewer = Viewer;

		Modeler.init ();
	}

	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}


}
