/*
 * Creates the activity-copy model under the given parent, then wires it to a viewer GameObject
 * passed in rather than a built view, and calls init only after both links exist.
 */
using UnityEngine;

public class C_ActivityCopy : ControlBase
{
	public V_ActivityCopy Viewer;
	public M_ActivityCopy Modeler;
	public C_ActivityCopy ()
	{
	}

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ActivityCopy";
		GameObject g = BuildModel (typeof(M_ActivityCopy));
		g.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_ActivityCopy)) as M_ActivityCopy;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_ActivityCopy)) as V_ActivityCopy;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
}
