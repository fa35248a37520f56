/*
 * Creates the SoulList model and its named view, and links them through the model's Controler and
 * Viewer fields before calling init.
 */
using UnityEngine;

public class C_SoulList : ControlBase {
    public V_SoulList Viewer;
    public M_SoulList Modeler;

    public override void Build() {

        name = "SoulList";

        BuildModel(typeof(M_SoulList));

        Modeler = ModelerGameObj.GetComponent(typeof(M_SoulList)) as M_SoulList;

        Modeler.Controler = this;

        BuildView("V_SoulList");

        Viewer = ViewerGameObj.GetComponent(typeof(V_SoulList)) as V_SoulList;

        // The viewer link is set before init so that init can reach the view.
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy() {

        Modeler.Destroy();

        base.Destroy();
    }
}
