/// <summary>
/// Builds its screen by creating the model and the V_GuildVisitsGuangong view, linking the
/// controller and view into the model, and calling init after both are set. Destroy disposes the
/// model first, then the base.
/// </summary>
public class C_GuildVisitsGuangong : ControlBase
{

    public C_GuildVisitsGuangong()
    {
        
    }
    public override void Build()
    {
        this.name = "C_GuildVisitsGuangong";
		BuildModel(typeof(M_GuildVisitsGuangong));
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildVisitsGuangong>();
		this.Modeler.Controler = this;
		
		this.BuildView ("V_GuildVisitsGuangong");
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildVisitsGuangong>();
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
    }
   
    public M_GuildVisitsGuangong Modeler;
    public V_GuildVisitsGuangong Viewer;

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}

}
