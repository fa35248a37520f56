/*
 * Pairs a freshly built model with a view object the caller supplies, so the view is not created
 * here. init runs only after Controler and Viewer are both assigned, and Destroy releases the
 * model first.
 */
using UnityEngine;

public class C_GuildCopyInvitationItem : ControlBase 
{  
	public M_GuildCopyInvitationItem Modeler;
	public V_GuildCopyInvitationItem Viewer; 


	public C_GuildCopyInvitationItem()
	{
	}

	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyInvitationItem";
		
		
		BuildModel (typeof(M_GuildCopyInvitationItem));
		
		this.ModelerGameObj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildCopyInvitationItem> ();
		
		this.Modeler.Controler = this;
		

		this.ViewerGameObj = _viewer;
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildCopyInvitationItem> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init ();

	}

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}



}
