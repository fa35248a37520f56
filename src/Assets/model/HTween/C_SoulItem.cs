/*
 * Builds a SoulItem model under a given parent and pairs it with a viewer object passed in by the
 * caller rather than one built by name, then initialises the model.
 */
using UnityEngine;

public class C_SoulItem : ControlBase {
    public V_SoulItem Viewer;
    public M_SoulItem Modeler;

    public void Build(GameObject _viewer, Transform _parent) {

        name = "SoulItem";

        GameObject nGO = BuildModel(typeof(M_SoulItem));
		// BuildModel returns the new model object, and it is reparented here so that it sits under
		// _parent in the hierarchy.
		nGO.transform.parent = _parent;

        Modeler = ModelerGameObj.GetComponent(typeof(M_SoulItem)) as M_SoulItem;

        Modeler.Controler = this;

        ViewerGameObj = _viewer;

        Viewer = ViewerGameObj.GetComponent(typeof(V_SoulItem)) as V_SoulItem;

        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy() {

        Modeler.Destroy();

        base.Destroy();
    }
}
