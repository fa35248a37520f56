/*
 * Controls one member row built over a view object the caller supplies. The new model is parented
 * under parent, receives this controller and the view component, then is initialized; Destroy
 * releases the model before the base class.
 */
using UnityEngine;

public class C_GuildMemberItem :ControlBase 
{
    public C_GuildMemberItem()
    {
       
    }

    public  void Build(GameObject view, Transform parent)
    {
        this.name = "C_GuildMemberItem";

        BuildModel(typeof(M_GuildMemberItem));

        this.ModelerGameObj.transform.parent = parent;

        this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildMemberItem)) as M_GuildMemberItem);
        this.Modeler.Controler = this;
        this.ViewerGameObj = view;
        this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildMemberItem)) as V_GuildMemberItem);
        this.Modeler.Viewer = this.Viewer;
        this.Modeler.init();
    }
    public M_GuildMemberItem Modeler;
    public V_GuildMemberItem Viewer;

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();


	}

}
