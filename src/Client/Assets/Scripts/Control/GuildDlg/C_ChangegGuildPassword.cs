/*
 * Builds the change-password dialog from the guild input model and the V_ChangeguildPassword view,
 * whose component is read as V_GuildInput. Destroy lets the model clean up, then destroys both
 * objects itself without calling the base Destroy.
 */
using UnityEngine;

public class C_ChangegGuildPassword : C_GuildInput {
	
	public M_GuildInput Modeler;
	public V_GuildInput Viewer;
	
	public override void Build ()
	{
		this.name = "C_ChangegGuildPassword";
		BuildModel(typeof(M_GuildInput));
		Modeler = ModelerGameObj.GetComponent (typeof(M_GuildInput)) as M_GuildInput;
		Modeler.Controler = this;
		BuildView ("V_ChangeguildPassword");
		Viewer = ViewerGameObj.GetComponent (typeof(V_GuildInput)) as V_GuildInput;
		Modeler.Viewer = Viewer;
		

		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		Object.Destroy(ViewerGameObj);
		Object.Destroy(ModelerGameObj);
	}
	
	
}
