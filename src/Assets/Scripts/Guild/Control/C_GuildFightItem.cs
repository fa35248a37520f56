/*
 * Links a new model, parented under _parent, to a view GameObject the caller provides. Build only
 * sets Controler and Viewer on the model and does not call init. setViewActive toggles the view's
 * object, and Destroy disposes the model before the base.
 */
using UnityEngine;

public class C_GuildFightItem :ControlBase  
{


	public C_GuildFightItem()
	{
		
	}
	public  void Build(GameObject _viewer,Transform _parent)
	{
		
		
		this.name = "C_GuildFightItem";
		BuildModel(typeof(M_GuildFightItem));
		this.ModelerGameObj.transform.parent = _parent;
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildFightItem)) as M_GuildFightItem);
		this.Modeler.Controler = this;
		
		this.ViewerGameObj = _viewer;
		
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildFightItem)) as V_GuildFightItem);
		this.Modeler.Viewer = this.Viewer;

		
	}

	public V_GuildFightItem Viewer;
	public M_GuildFightItem Modeler;



	public void setViewActive(bool show )
	{
		this.Viewer.gameObject.SetActive (show);
	}

	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}
}
