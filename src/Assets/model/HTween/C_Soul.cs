/*
 * Unlike the controllers that build a view by name, this one adopts a caller-supplied viewer
 * object and places its new model under a given parent; the viewer can later be shown or hidden.
 */
using UnityEngine;

public class C_Soul : ControlBase {
    public V_Soul Viewer;

    public M_Soul Modeler;

    public void Build(GameObject _viewer, Transform _parent) {

        name = "Soul";

        GameObject nGO = BuildModel(typeof(M_Soul));
		nGO.transform.parent = _parent;

        Modeler = ModelerGameObj.GetComponent(typeof(M_Soul)) as M_Soul;

        Modeler.Controler = this;

        // _viewer is used as given, so it must already carry a V_Soul component or Viewer becomes
        // null.
        ViewerGameObj = _viewer;

        Viewer = ViewerGameObj.GetComponent(typeof(V_Soul)) as V_Soul;

        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy() {

        Modeler.Destroy();

        base.Destroy();
    }

    /// <summary>
    /// Only the viewer's GameObject is toggled; the model object is left untouched.
    /// </summary>
    public void setViewActive(bool flag) {
    	Viewer.gameObject.active = flag;
    }
}
