/*
 * Builds the V_GuildCopy screen. It creates the M_GuildCopy model, loads the view, links model,
 * view and controller, then runs init; Destroy lets the model clean up first.
 */
using UnityEngine;

public class C_GuildCopy : ControlBase {
	
	public M_GuildCopy Modeler;
	public V_GuildCopy Viewer;
	
	public override void Build ()
	{
		this.name = "C_GuildCopy";
		BuildModel(typeof(M_GuildCopy));
		Modeler = ModelerGameObj.GetComponent<M_GuildCopy>();
		Modeler.Controler = this;
		BuildView ("V_GuildCopy");		
		Viewer = ViewerGameObj.GetComponent<V_GuildCopy>();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
