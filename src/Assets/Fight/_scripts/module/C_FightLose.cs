/*
 * Controller for the fight-lose screen; Build creates the model and the view together, and Destroy
 * removes the model before the base cleanup.
 */
using UnityEngine;

public class C_FightLose : ControlBase
{
    public V_FightLose Viewer;
    public new M_FightLose Modeler;

    public C_FightLose()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightLose";

        BuildModel(typeof(M_FightLose));

        Modeler = ModelerGameObj.GetComponent(typeof(M_FightLose)) as M_FightLose;
        Modeler.Controler = this;

        BuildView("V_FightLose");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightLose)) as V_FightLose;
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
