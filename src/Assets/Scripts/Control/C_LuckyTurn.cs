///时限转盘活动 

using UnityEngine;

public class C_LuckyTurn : ControlBase
{
    public V_LuckyTurn Viewer;
    public M_LuckyTurn Modeler;
    public C_LuckyTurn()
    {
    }

    /// <summary>
    /// Order matters here: the model is linked to this controller and the view is built and handed
    /// to it before Modeler.init runs, because init attaches click handlers to the viewer's
    /// buttons.
    /// </summary>
    public override void Build()
    {
        name = "LuckyTurn";
        BuildModel(typeof(M_LuckyTurn));
        Modeler = ModelerGameObj.GetComponent(typeof(M_LuckyTurn)) as M_LuckyTurn;
        Modeler.Controler = this;
        this.BuildView("V_LuckyTurn");
        Viewer = this.ViewerGameObj.GetComponent(typeof(V_LuckyTurn)) as V_LuckyTurn;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        // The model runs first so it removes its "Php_38_13" listener before the base teardown.
        Modeler.Destroy();
        base.Destroy();
    }
}
