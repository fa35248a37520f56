/*
 * Builds the HunterSoul model and its named view, links both to the model, and initialises it;
 * Destroy shuts the model down before the base teardown.
 */
using UnityEngine;

public class C_HunterSoul : ControlBase {
    public V_HunterSoul Viewer;
    public M_HunterSoul Modeler;

    public override void Build() {

        name = "HunterSoul";

        BuildModel(typeof(M_HunterSoul));

        // ModelerGameObj is read right after BuildModel, so BuildModel must have filled that field
        // for GetComponent to find M_HunterSoul.
        Modeler = ModelerGameObj.GetComponent(typeof(M_HunterSoul)) as M_HunterSoul;

        Modeler.Controler = this;

        BuildView("V_HunterSoul");

        Viewer = ViewerGameObj.GetComponent(typeof(V_HunterSoul)) as V_HunterSoul;

        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy() {

        Modeler.Destroy();

        base.Destroy();
    }
}
