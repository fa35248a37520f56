/*
 * Creates the guild member screen's model and its V_GuildMember view, wires the controller and
 * view into the model, then initializes it. Destroy calls the model's Destroy ahead of the base
 * teardown.
 */
using UnityEngine;

public class C_GuildMember :ControlBase 
{
    public C_GuildMember()
    {
        
    }

    public override void Build()
    {
        
        this.name = "C_GuildMember";

		BuildModel(typeof(M_GuildMember));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildMember)) as M_GuildMember);
		this.Modeler.Controler = this;
		
		this.BuildView ("V_GuildMember");
        
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildMember)) as V_GuildMember);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
    }
    
    public M_GuildMember Modeler;
    public V_GuildMember Viewer;

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}

}
