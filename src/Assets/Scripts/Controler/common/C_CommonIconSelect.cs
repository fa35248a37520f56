/*
 * Binds an icon-select model to a view the caller already owns: the model is built under the given
 * parent, cross-linked with this controller and the view, then initialized, and Destroy releases
 * the model first.
 */
using UnityEngine;

public class C_CommonIconSelect : ControlBase
{
	public M_CommonIconSelect Modeler;
	public V_CommonIconSelect Viewer;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "CommonIconSelect";
		GameObject g = BuildModel(typeof(M_CommonIconSelect));
		g.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CommonIconSelect)) as M_CommonIconSelect;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CommonIconSelect)) as V_CommonIconSelect;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
