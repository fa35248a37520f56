/*
 * Builds the weekend shop screen and its buy-item cells. The screen creates its own view, while a
 * cell adopts a view object that already exists. In both cases the model is linked to the
 * controller and view before init runs.
 */
using UnityEngine;

public class C_WeekenShop : ControlBase {
    public V_WeekenShop Viewer;
    public M_WeekenShop Modeler;

    public override void Build() {
        name = "WeekenShop";
        BuildModel(typeof(M_WeekenShop));
        Modeler = ModelerGameObj.GetComponent (typeof(M_WeekenShop)) as M_WeekenShop;
        Modeler.Controler = this;

        BuildView ("V_WeekenShop");
        Viewer = ViewerGameObj.GetComponent (typeof(V_WeekenShop)) as V_WeekenShop;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}

public class C_WeekenShopBuyItem : ControlBase {
    public V_WeekenShopBuyItem Viewer;
    public M_WeekenShopBuyItem Modeler;
    public C_WeekenShopBuyItem() {
    }

    /// <summary>
    /// The model object is put under _parent, and the given object becomes the view, so the caller
    /// owns where the cell lives.
    /// </summary>
    public  void Build(GameObject _viewer,Transform _parent) {
        name = "WeekenShopBuyItem";
        GameObject model = BuildModel(typeof(M_WeekenShopBuyItem));
        model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent (typeof(M_WeekenShopBuyItem)) as M_WeekenShopBuyItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent (typeof(V_WeekenShopBuyItem)) as V_WeekenShopBuyItem;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}
