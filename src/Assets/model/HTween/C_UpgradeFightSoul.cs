/*
 * Builds the UpgradeFightSoul model and the view named after it, connects the model to this
 * controller and to the view, and then starts the model.
 */
using UnityEngine;

public class C_UpgradeFightSoul : ControlBase {
    public V_UpgradeFightSoul Viewer;
    public M_UpgradeFightSoul Modeler;

    public override void Build() {

        name = "UpgradeFightSoul";

        BuildModel(typeof(M_UpgradeFightSoul));

        Modeler = ModelerGameObj.GetComponent(typeof(M_UpgradeFightSoul)) as M_UpgradeFightSoul;

        Modeler.Controler = this;

        BuildView("V_UpgradeFightSoul");

        Viewer = ViewerGameObj.GetComponent(typeof(V_UpgradeFightSoul)) as V_UpgradeFightSoul;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy() {

        // The model is shut down first, and then base.Destroy runs for this controller.
        Modeler.Destroy();

        base.Destroy();

    }


}
