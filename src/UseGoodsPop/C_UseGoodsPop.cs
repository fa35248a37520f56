/*
 * Builds the quantity popup that M_Bag.onGoodsUse opens for stacks holding more than one item, and
 * links an M_UseGoodsPop model to this controller and to the V_BuyProp view.
 */
using UnityEngine;

public class C_UseGoodsPop : ControlBase {

    public M_UseGoodsPop Modeler;
    public V_BuyProp Viewer;

    public void Build(GameObject _viewer, Transform _parent) {
        this.name = "C_UseGoodsPop";

        var model = this.BuildModel(typeof(M_UseGoodsPop));
        model.transform.parent = _parent;
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_UseGoodsPop)) as M_UseGoodsPop;

        this.Modeler.Controler = this;

        this.ViewerGameObj = _viewer;
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_BuyProp)) as V_BuyProp;

        // The model gets its view before init runs, so init can bind to it.
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}
