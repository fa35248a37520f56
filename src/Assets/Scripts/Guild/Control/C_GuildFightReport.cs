/*
 * Builds a fight-report controller from JSON. The model is parented under _parent and the view is
 * loaded from V_GuildFightReport. The JSONNode goes to the model's init only after the controller
 * and view are linked, and Destroy disposes the model first.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildFightReport : ControlBase 
{  
	public M_GuildFightReport Modeler;
	public V_GuildFightReport Viewer; 


	public C_GuildFightReport()
	{
	}

	public  void Build(Transform _parent,JSONNode _json)
	{
		this.name = "C_GuildFightReport";
		
		
		BuildModel (typeof(M_GuildFightReport));
		
		this.ModelerGameObj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildFightReport> ();
		
		this.Modeler.Controler = this;

		this.ViewerGameObj = this.BuildView ("V_GuildFightReport");
		
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildFightReport> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init (_json);

	}

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();
	}



}
