/*
 * Controls one difficulty point. It reuses a caller-supplied view, attaches the new model object
 * under the given parent, links the model both ways and initialises it.
 */
using UnityEngine;

public class C_PointDifficult : ControlBase {
	public V_PointDifficult Viewer;
	public M_PointDifficult Modeler;
	public C_PointDifficult()
	{
		
	}
	
	public void Build(GameObject _viewer,Transform _parent) {
		
		this.name = "PointDifficult";
		
		GameObject _modelobj = this.BuildModel(typeof(M_PointDifficult));
		
		_modelobj.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_PointDifficult)) as M_PointDifficult;
		
		//设置Model字段
		this.Modeler.Controler = this;
		
		// No view is loaded here; the given object must carry V_PointDifficult, or Viewer ends up
		// null.
		ViewerGameObj = _viewer;
		
		//设置主界面
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_PointDifficult)) as V_PointDifficult;
				
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
	
}
