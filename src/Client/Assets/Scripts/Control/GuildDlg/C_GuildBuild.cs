/*
 * Builds the V_GuildBuild screen. It creates the M_GuildBuild model, loads the view, links model,
 * view and controller, then runs init; Destroy lets the model clean up first.
 */
using UnityEngine;

public class C_GuildBuild : ControlBase {
	
	public M_GuildBuild Modeler;
	public V_GuildBuild Viewer;
	
	public override void Build ()
	{
		this.name = "C_GuildMain";
		BuildModel(typeof(M_GuildBuild));
		Modeler = ModelerGameObj.GetComponent<M_GuildBuild>();
		Modeler.Controler = this;
		BuildView ("V_GuildBuild");		
		Viewer = ViewerGameObj.GetComponent<V_GuildBuild>();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
