/*
 * Joins a built model to a caller-supplied view and a parent transform, then initializes the model
 * last, after both back-references are set. Teardown calls the model's Destroy before the base
 * class.
 */
using UnityEngine;

public class C_GuildCopyItem : ControlBase 
{  
	public M_GuildCopyItem Modeler;
	public V_GuildCopyItem Viewer; 


	public C_GuildCopyItem()
	{
	}

	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyItem";
		
		
		BuildModel (typeof(M_GuildCopyItem));
		
		this.ModelerGameObj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildCopyItem> ();
		
		this.Modeler.Controler = this;
		

		this.ViewerGameObj = _viewer;
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildCopyItem> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init ();

	}


	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}


}
