/*
 * Builds the limited exchange window: creates and links the model, loads and attaches the view,
 * then calls the model's init, which sends the first request.
 */
using UnityEngine;

public class C_LimitExchange : ControlBase 
{
    public V_LimitExchange Viewer;
    public M_LimitExchange Modeler ;

    public override void Build()
    {
        name = "LimitExchange";
        BuildModel(typeof(M_LimitExchange));
        Modeler = ModelerGameObj.GetComponent(typeof(M_LimitExchange)) as M_LimitExchange;
        Modeler.Controler = this;
        BuildView("V_LimitExchange");
        Viewer = ViewerGameObj.GetComponent(typeof(V_LimitExchange)) as V_LimitExchange;
        Modeler.Viewer = Viewer;   
        Modeler.init();
    }

    /// <summary>
    /// Unregisters the model's reply handler before the base teardown.
    /// </summary>
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
