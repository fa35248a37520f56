/*
 * Builds an input dialog controller: BuildModel and BuildView create both halves, the model gets
 * the controller and view references, then init runs. C_GuildPasswordValid derives from this class
 * and overrides Build and Destroy.
 */
using UnityEngine;

public class C_GuildInput : ControlBase
{
    public C_GuildInput()
    {
      
    }
    public override void Build()
    {
        
        this.name = "C_GuildInput";

		BuildModel(typeof(M_GuildInput));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildInput)) as M_GuildInput);
		this.Modeler.Controler = this;
		
		this.BuildView ("V_GuildInput");
        
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildInput)) as V_GuildInput);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();

    }
    public M_GuildInput Modeler;
    public V_GuildInput Viewer;

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}
}
