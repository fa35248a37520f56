/*
 * Builds the camp battle screen. Build creates the model component, then the view, and hands the
 * view to the model before calling init, which needs it. Destroy unregisters the model's listeners
 * before the base teardown.
 */
using UnityEngine;

public class C_CampBattle : ControlBase {
    public M_CampBattle Modeler;
    public V_CampBattle Viewer;

    public override void  Build()
    {
        name = "CampBattle";
        buildModel();
        buildView();
        Modeler.init();
    }

    private void buildModel()
    {
        BuildModel(typeof(M_CampBattle));
        Modeler = ModelerGameObj.GetComponent(typeof(M_CampBattle)) as M_CampBattle;
        Modeler.Controler = this;
    }

    private void buildView()
    {
        BuildView("V_CampBattle");
        Viewer = ViewerGameObj.GetComponent(typeof(V_CampBattle)) as V_CampBattle;
        Modeler.Viewer = Viewer;
    }


    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
