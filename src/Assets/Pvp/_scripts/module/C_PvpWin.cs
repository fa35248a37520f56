/*
 * Controller for the PvP win screen; Build creates the model and the view together, and Destroy
 * removes the model before the base cleanup.
 */
using UnityEngine;
public class C_PvpWin : ControlBase
{
    public V_PvpWin Viewer;
    public new M_PvpWin Modeler;

    public C_PvpWin()
        : base()
    {

    }

    public override void Build()
    {
        name = "PvpWin";

        BuildModel(typeof(M_PvpWin));

        Modeler = ModelerGameObj.GetComponent(typeof(M_PvpWin)) as M_PvpWin;
        Modeler.Controler = this;

        BuildView("V_PvpWin");

        Viewer = ViewerGameObj.GetComponent(typeof(V_PvpWin)) as V_PvpWin;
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
