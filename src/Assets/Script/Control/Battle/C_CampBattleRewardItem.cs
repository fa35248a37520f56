/*
 * Wires a reward item's newly built model to an existing viewer object under this controller.
 * Build must run before Viewer or Modeler is used, since it fills both and links the model to
 * them.
 */
using UnityEngine;

public class C_CampBattleRewardItem : ControlBase {
    public V_CampBattleRewardItem Viewer;
    public M_CampBattleRewardItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "CampBattleRewardItem";
        GameObject model = BuildModel(typeof(M_CampBattleRewardItem));
        model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_CampBattleRewardItem)) as M_CampBattleRewardItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_CampBattleRewardItem)) as V_CampBattleRewardItem;
        Modeler.Viewer = Viewer;
    }
}
