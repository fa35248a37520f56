/*
 * Creates the equip-wash model and the "V_EquipWash" view, links this controller and the view into
 * the model before its init, and on Destroy frees the model and then the base.
 */
using UnityEngine; 

public class C_EquipWash : ControlBase
{
    public M_EquipWash Modeler;
    public V_EquipWash Viewer;

    public C_EquipWash() { }

    public override void Build()
    {
        name = "C_EquipWash";
        BuildModel(typeof(M_EquipWash));
        Modeler = ModelerGameObj.GetComponent(typeof(M_EquipWash)) as M_EquipWash;
        Modeler.Controler = this;
        BuildView("V_EquipWash");
        Viewer = ViewerGameObj.GetComponent(typeof(V_EquipWash)) as V_EquipWash;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
