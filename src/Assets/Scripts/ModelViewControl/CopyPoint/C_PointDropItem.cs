/*
 * Wires one PointDropItem into an existing view object passed in by the caller instead of building
 * a view. The new model object is parented under the given transform, and init runs last, once
 * both references are set.
 */
using UnityEngine;

public class C_PointDropItem : ControlBase
{
    public V_PointDropItem Viewer;
    public M_PointDropItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        this.name = "PointDropItem";
        GameObject tObj = BuildModel(typeof(M_PointDropItem));
        tObj.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_PointDropItem)) as M_PointDropItem;
        Modeler.Controler = this;
        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_PointDropItem)) as V_PointDropItem;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}
