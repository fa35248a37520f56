/*
 * Wires a common icon's model to a view object supplied by the caller, parents the model under the
 * given transform and initializes it; Destroy tears the model down before the base teardown.
 */
using UnityEngine;

public class C_CommonIcon : ControlBase
{
	public V_CommonIcon Viewer;
	public M_CommonIcon Modeler;

	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "CommonIcon";
		GameObject g = BuildModel(typeof(M_CommonIcon));
		g.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_CommonIcon)) as M_CommonIcon;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_CommonIcon)) as V_CommonIcon;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
