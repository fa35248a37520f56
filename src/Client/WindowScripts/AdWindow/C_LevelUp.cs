/*
 * Builds the level-up window: creates and links the M_LevelUp model, loads the V_LevelUp view,
 * hands it to the model, then runs the model's init.
 */
using UnityEngine;

public class C_LevelUp : ControlBase
{
    public V_LevelUp Viewer;
    public M_LevelUp Modeler;

    public override void Build()
    {
        name = "LevelUp";
        BuildModel(typeof(M_LevelUp));
        Modeler = ModelerGameObj.GetComponent(typeof(M_LevelUp)) as M_LevelUp;
        Modeler.Controler = this;
        BuildView("V_LevelUp");
        Viewer = ViewerGameObj.GetComponent(typeof(V_LevelUp)) as V_LevelUp;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}
