/*
 * Controller for the fight-win screen; Build creates the model and the view together, and Destroy
 * removes the model before the base cleanup.
 */
using UnityEngine;
public class C_FightWin : ControlBase
{
    public V_FightWin Viewer;
    public new M_FightWin Modeler;

    public C_FightWin()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightWin";

        BuildModel(typeof(M_FightWin));

        Modeler = ModelerGameObj.GetComponent(typeof(M_FightWin)) as M_FightWin;
        Modeler.Controler = this;

        BuildView("V_FightWin");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightWin)) as V_FightWin;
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
