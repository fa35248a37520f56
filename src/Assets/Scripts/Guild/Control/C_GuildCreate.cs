/*
 * Builds the guild-creation screen with both halves made here: BuildModel makes the model and
 * BuildView loads V_GuildCreate. init runs after the model holds both references, and Destroy
 * disposes the model, then the base.
 */
using UnityEngine;

public class C_GuildCreate : ControlBase
{
	public M_GuildCreate Modeler ;
	public V_GuildCreate Viewer;

 
	public C_GuildCreate()
	{
        
    }
    public override void Build()
    {
		this.name = "guildcreate";
        
		BuildModel(typeof(M_GuildCreate));
        this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildCreate)) as M_GuildCreate);
        this.Modeler.Controler = this;
	
		this.BuildView ("V_GuildCreate");
       


        this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildCreate)) as V_GuildCreate);
        this.Modeler.Viewer = this.Viewer;
        this.Modeler.init();

    }

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();

	}




}
