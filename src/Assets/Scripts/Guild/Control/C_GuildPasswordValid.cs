/*
 * Reuses the input model and the V_GuildInput component with a different view prefab,
 * V_GuildPasswordValid.
 */
using UnityEngine;
using System;

public class C_GuildPasswordValid : C_GuildInput                
{
    public C_GuildPasswordValid()
    {
      
    }
    public override void Build()
    {
        
        this.name = "C_GuildPasswordValid";
        BuildModel(typeof(M_GuildInput));
        this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildInput)) as M_GuildInput);
        this.Modeler.Controler = this;
		
		this.BuildView ("V_GuildPasswordValid");
        
        this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildInput)) as V_GuildInput);
        this.Modeler.Viewer = this.Viewer;
        this.Modeler.init();
    }
    /// <summary>
    /// These fields hide C_GuildInput's, so code holding this object as C_GuildInput reads the base
    /// fields, which this Build leaves unset.
    /// </summary>
    public new M_GuildInput Modeler;
    public new V_GuildInput Viewer;

	/// <summary>
	/// There is no base call here: the model is disposed, then both GameObjects are destroyed
	/// directly.
	/// </summary>
	public override void Destroy()
	{

		this.Modeler.Destroy ();
        UnityEngine.Object.Destroy(this.ViewerGameObj);
        UnityEngine.Object.Destroy(this.ModelerGameObj);
	}
}
