/*
 * Attaches a new journal item model, parented under the given transform, to a view object supplied
 * by the caller. It then links model, view and controller to one another.
 */
using UnityEngine;

public class C_JournalItem : ControlBase
{
	public V_JournalItem Viewer;
	public M_JournalItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "JournalItem";
		GameObject _modeler = BuildModel(typeof(M_JournalItem));
		_modeler.transform.parent = _parent;
		Modeler = (ModelerGameObj.GetComponent(typeof(M_JournalItem)) as M_JournalItem);
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = (ViewerGameObj.GetComponent(typeof(V_JournalItem)) as V_JournalItem);
		Modeler.Viewer = Viewer;
	}
}
