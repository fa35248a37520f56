/*
 * Builds the guild management screen: the model comes from BuildModel and the view from BuildView
 * with V_GuildManager. init runs once the model holds both the controller and the view, and
 * Destroy disposes the model, then the base.
 */
using UnityEngine;

public class C_GuildManager :ControlBase 
{
    public C_GuildManager()
    {
       
    }

    public override void Build()
    {
        this.name = "C_GuildManager";

		BuildModel(typeof(M_GuildManager));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildManager)) as M_GuildManager);
		this.Modeler.Controler = this;
		
		this.BuildView ("V_GuildManager");
		
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildManager)) as V_GuildManager);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
    }
   
    public M_GuildManager Modeler;
    public V_GuildManager Viewer;

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}
}
