/*
 * Builds one sign-in item: its model is parented under the given transform and paired with a view
 * supplied by the caller, then initialized; Destroy releases the model before the base cleanup.
 */
using UnityEngine;

public class C_SignInItem : ControlBase
{
    public V_SignInItem Viewer;
    public M_SignInItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "SignItem";
        GameObject g = BuildModel(typeof(M_SignInItem));
        g.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_SignInItem)) as M_SignInItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_SignInItem)) as V_SignInItem;

        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
