/*
 * Controls a point entry whose view already exists. Build parents the new model under _parent,
 * hands it this controller and the view's component, and runs init; Destroy clears the model ahead
 * of base teardown.
 */
using UnityEngine;

public class C_GuildCopyPoint : ControlBase 
{  
	public M_GuildCopyPoint Modeler;
	public V_GuildCopyPoint Viewer; 


	public C_GuildCopyPoint()
	{
	}

	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyPoint";
		
		
		BuildModel (typeof(M_GuildCopyPoint));
		
		this.ModelerGameObj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildCopyPoint> ();
		
		this.Modeler.Controler = this;
		

		this.ViewerGameObj = _viewer;
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildCopyPoint> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init ();

	}

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}

}
