/*
 * Controller for the battle model: Build uses the inherited BuildModel, then takes the M_Battle
 * component from the created object, links it and initializes it; create_view attaches V_Battle
 * later.
 */
using UnityEngine;
public class C_Battle : ControlBase
{
    public V_Battle Viewer;
    public new M_Battle Modeler;

    public C_Battle()
        : base()
    {

    }

    public override void Build()
    {
        name = "Battle";

        BuildModel(typeof(M_Battle));

        // The typed field is filled from the component on ModelerGameObj, the object the inherited
        // BuildModel created.
        Modeler = ModelerGameObj.GetComponent(typeof(M_Battle)) as M_Battle;
        Modeler.Controler = this;
        Modeler.init();
    }
    public virtual void create_view()
    {
        BuildView("V_Battle");

        Viewer = ViewerGameObj.GetComponent(typeof(V_Battle)) as V_Battle;
        Modeler.Viewer = Viewer;
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }

}
