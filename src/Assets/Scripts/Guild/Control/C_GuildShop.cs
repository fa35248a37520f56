/*
 * Builds the guild shop screen: the model and the V_GuildShop view are created and linked through
 * Controler and Viewer. init runs after both are set, and Destroy disposes the model before the
 * base.
 */
using UnityEngine;

public class C_GuildShop : ControlBase
{
    public C_GuildShop()
    {
      
    }
    public override void Build()
    {
        
        this.name = "C_GuildShop";

		BuildModel(typeof(M_GuildShop));
        this.Modeler = this.ModelerGameObj.GetComponent<M_GuildShop>();
        this.Modeler.Controler = this;

		this.BuildView ("V_GuildShop");
        this.Viewer = this.ViewerGameObj.GetComponent<V_GuildShop>();
        this.Modeler.Viewer = this.Viewer;
        this.Modeler.init();
    }
    public M_GuildShop Modeler;
    public V_GuildShop Viewer;

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}
}
