/*
 * Controls one point entry. The view comes from the caller, and the model object is parented under
 * the supplied transform before init.
 */
using UnityEngine;

public class C_Point : ControlBase {
	public V_Point Viewer;
	public M_Point Modeler;
	public C_Point()
	{
		
	}
	
	public void Build(GameObject _viewer,Transform _parent) {
		
		this.name = "Point";
		
		GameObject _modelobj = this.BuildModel(typeof(M_Point));
		
		_modelobj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_Point)) as M_Point;
		
		//设置Model字段
		this.Modeler.Controler = this;
		
		// The caller's object replaces any view building, so it must already hold a V_Point
		// component.
		ViewerGameObj = _viewer;
		
		//设置主界面
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_Point)) as V_Point;
				
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
	
}
