/*
 * Sets up the SoulInfo model and a view built from its name, gives the model references to this
 * controller and the view, and then initialises it.
 */
using UnityEngine;
public class C_SoulInfo : ControlBase {
    public V_SoulInfo Viewer;
    public M_SoulInfo Modeler;

    public override void Build() {

        name = "SoulInfo";

        BuildModel(typeof(M_SoulInfo));

        Modeler = ModelerGameObj.GetComponent(typeof(M_SoulInfo)) as M_SoulInfo;

        Modeler.Controler = this;

        BuildView("V_SoulInfo");

        Viewer = ViewerGameObj.GetComponent(typeof(V_SoulInfo)) as V_SoulInfo;

        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy() {

        // The model's own Destroy runs before base.Destroy is called.
        Modeler.Destroy();

        base.Destroy();
    }
}
