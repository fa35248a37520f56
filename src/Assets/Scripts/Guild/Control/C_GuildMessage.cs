/*
 * Builds the guild message screen: the model and the V_GuildMessage view are created here and the
 * model is linked to the controller and view. init runs last so both links exist, and Destroy
 * disposes the model, then the base.
 */
using UnityEngine;

public class C_GuildMessage :ControlBase 
{
    public M_GuildMessage Modeler;
    public V_GuildMessage Viewer;

    public C_GuildMessage() { 
    
    }
    public override void Build()
    {
        this.name = "C_GuildMessage";

        BuildModel(typeof(M_GuildMessage));
        this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildMessage)) as M_GuildMessage);
        this.Modeler.Controler = this;

        this.BuildView("V_GuildMessage");
        this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildMessage)) as V_GuildMessage);
        this.Modeler.Viewer = this.Viewer;
        this.Modeler.init();
    
    }

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}
}
