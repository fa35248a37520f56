/*
 * Builds the astrology screen by creating its model and view objects, cross-linking them, then
 * initializing the model; Destroy releases the model before the base cleanup.
 */
using UnityEngine;

public class C_Astrology : ControlBase {

    public V_Astrology Viewer;
    public M_Astrology Modeler;

    public override void Build() {
        name = "Astrology";
        BuildModel(typeof(M_Astrology));
        Modeler = ModelerGameObj.GetComponent(typeof(M_Astrology)) as M_Astrology;
        Modeler.Controler = this;
        BuildView("V_Astrology");
        Viewer = ViewerGameObj.GetComponent(typeof(V_Astrology)) as V_Astrology;
        // Set before init so the model already holds its viewer when it starts.
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
