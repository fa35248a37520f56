/*
 * Builds the VIP screen: it creates the M_VIP model and V_VIP view, links them to each other, and
 * then runs the model's init.
 */
using UnityEngine;

public class C_VIP : ControlBase {
    public V_VIP Viewer;
    public M_VIP Modeler;

    public override void Build() {
        name = "VIP";
        BuildModel(typeof(M_VIP));
        Modeler = ModelerGameObj.GetComponent (typeof(M_VIP)) as M_VIP;
        Modeler.Controler = this;

        BuildView ("V_VIP");
        Viewer = ViewerGameObj.GetComponent (typeof(V_VIP)) as V_VIP;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy() {
        Modeler.Destroy();
        base.Destroy();
    }
}
