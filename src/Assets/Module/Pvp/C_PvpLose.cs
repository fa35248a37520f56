/*
 * Controller for the PvP lose screen; Build creates the model and the view together, and Destroy
 * removes the model before the base cleanup.
 */
using UnityEngine;

public class C_PvpLose : ControlBase
{
    public V_PvpLose Viewer;
    public new M_PvpLose Modeler;

    public C_PvpLose()
        : base()
    {

    }

    public override void Build()
    {
        name = "PvpLose";

        BuildModel(typeof(M_PvpLose));

        Modeler = ModelerGameObj.GetComponent(typeof(M_PvpLose)) as M_PvpLose;
        Modeler.Controler = this;

        BuildView("V_PvpLose");

        Viewer = ViewerGameObj.GetComponent(typeof(V_PvpLose)) as V_PvpLose;
        Modeler.Viewer = Viewer;

        // init runs last, once the model has both its controller and its view.
        Modeler.init();
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
