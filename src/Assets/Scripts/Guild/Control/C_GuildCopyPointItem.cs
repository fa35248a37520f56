/*
 * Uses the same build order as the other item controllers: the model is built and parented, the
 * controller and view are linked into it, then init runs. The view GameObject comes from the
 * caller, and Destroy disposes the model before calling the base.
 */
using UnityEngine;

public class C_GuildCopyPointItem : ControlBase 
{  
	public M_GuildCopyPointItem Modeler;
	public V_GuildCopyPointItem Viewer; 


	public C_GuildCopyPointItem()
	{
	}

	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyPointItem";
		
		
		BuildModel (typeof(M_GuildCopyPointItem));
		
		this.ModelerGameObj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildCopyPointItem> ();
		
		this.Modeler.Controler = this;
		

		this.ViewerGameObj = _viewer;
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildCopyPointItem> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init ();
    }

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
    }
}
