/*
 * Builds one entry controller around a view the caller owns, linking model, controller and view
 * before init.
 */
using UnityEngine;

public class C_GuildCreateItem :ControlBase  
{
	public C_GuildCreateItem()
	{
	}
	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "GuildCreateItem";
		// BuildModel's result is cast with as, so a result that is not a GameObject becomes null
		// and this line throws; the lookup below reads ModelerGameObj instead.
		GameObject _model=BuildModel(typeof(M_GuildCreateItem)) as GameObject;
		_model.transform.parent = _parent;
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GuildCreateItem)) as M_GuildCreateItem);
		this.Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GuildCreateItem)) as V_GuildCreateItem);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
	public V_GuildCreateItem Viewer;
	public M_GuildCreateItem Modeler;
}
