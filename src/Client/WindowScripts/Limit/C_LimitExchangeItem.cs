/*
 * Wraps one exchange entry around an already placed view object instead of loading a view. Its
 * model is parented under the given transform before init runs, and Destroy lets that model clean
 * up before base teardown.
 */
using UnityEngine;

public class C_LimitExchangeItem : ControlBase 
{
    public V_LimitExchangeItem Viewer;
    public M_LimitExchangeItem Modeler ;

    public void Build(GameObject _viewer,Transform _parent)
    {
        name = "LimitExchangeItem";
        GameObject modeler =BuildModel(typeof(M_LimitExchangeItem));
        modeler.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_LimitExchangeItem)) as M_LimitExchangeItem;
        Modeler.Controler = this;
        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_LimitExchangeItem)) as V_LimitExchangeItem;
        Modeler.Viewer = Viewer;   
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
