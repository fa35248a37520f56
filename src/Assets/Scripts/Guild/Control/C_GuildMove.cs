/*
 * Builds the guild move screen by creating the model, loading V_GuildMove as the view, linking
 * both into the model and calling init. Destroy releases the model before calling the base
 * teardown.
 */
using UnityEngine;

public class C_GuildMove : ControlBase
{


	
	public C_GuildMove()
    {
        
    }
    public override void Build()
    {
        
        this.name = "GuildMove";
		BuildModel(typeof(M_GuildMove));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildMove)) as M_GuildMove);
		this.Modeler.Controler = this;
		
		this.BuildView ("V_GuildMove");
		
		
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildMove)) as V_GuildMove);
        
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
    }
   
    public V_GuildMove Viewer;
    public M_GuildMove Modeler;


	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}



}
