/*
 * Builds the gang fight window. It creates the model, links the model back to this controller,
 * instantiates the view, gives it to the model and then calls init. Destroy runs the model's
 * Destroy before the base one.
 */
using UnityEngine;

public class C_GangFight : ControlBase
{
	public V_GangFight Viewer;
	public M_GangFight Modeler;

	public override void Build()
	{
		name = "GangFight";
		BuildModel(typeof(M_GangFight));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GangFight)) as M_GangFight;
		Modeler.Controller = this;

		BuildView("V_GangFight");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GangFight)) as V_GangFight;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
