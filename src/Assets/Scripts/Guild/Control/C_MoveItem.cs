/*
 * Builds one move entry over a caller-owned view, parenting the returned model object under
 * _parent and linking it before init.
 */
using UnityEngine;

public class C_MoveItem :ControlBase  
{
	public C_MoveItem()
    {
        
    }
	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "MoveItem";

		GameObject _model=BuildModel(typeof(M_MoveItem)) as GameObject;
		_model.transform.parent = _parent;

		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_MoveItem)) as M_MoveItem);
		this.Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_MoveItem)) as V_MoveItem);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	/// <summary>
	/// Teardown is left entirely to the base class.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy ();
	}

	public V_MoveItem Viewer;
	public M_MoveItem Modeler;
}
