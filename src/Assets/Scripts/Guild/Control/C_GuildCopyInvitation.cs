/*
 * Builds a controller around an existing view object. A new model is parented under _parent, given
 * the controller and the view, then initialized. Destroy tears down the model before the base
 * teardown.
 */
using UnityEngine;

public class C_GuildCopyInvitation : ControlBase 
{  
	public M_GuildCopyInvitation Modeler;
	public V_GuildCopyInvitation Viewer; 


	public C_GuildCopyInvitation()
	{
	}

	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyItem";
		
		
		BuildModel (typeof(M_GuildCopyInvitation));
		
		this.ModelerGameObj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildCopyInvitation> ();
		
		this.Modeler.Controler = this;
		

		this.ViewerGameObj = _viewer;
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildCopyInvitation> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init ();

	}

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}



}
