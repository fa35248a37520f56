/*
 * Controls one equip-bag entry that adopts a view object that already exists instead of building
 * one by name. Its model object is created under the given parent transform, linked to this
 * controller and the view, and then initialized.
 */
using UnityEngine; 

public class C_EquipBagItem : ControlBase
{
    public V_EquipBagItem Viewer;
    public M_EquipBagItem Modeler;

    public C_EquipBagItem() { }

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "C_EquipBagItem";
        GameObject temp = BuildModel(typeof(M_EquipBagItem));
        temp.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_EquipBagItem)) as M_EquipBagItem;
        Modeler.Controler = this;
        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_EquipBagItem)) as V_EquipBagItem;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }

    /// <summary>
    /// Shows or hides only the view object; the model object is left as it is.
    /// </summary>
    public void setViewActive(bool flag)
    {
        Viewer.gameObject.active = flag;
    }
}
