/*
 * Controller for the fashion dress screen. It builds the M_FashionDress model and the
 * V_FashionDress view, links them to each other and to itself, then initializes the model. On
 * teardown it destroys the model before the base class cleanup runs.
 */
using UnityEngine;

public class C_FashionDress : ControlBase
{
    public M_FashionDress Modeler = null;
    public V_FashionDress Viewer = null;

    public override void Build()
    {
        name = "FashionDress";
        // The model must exist before buildView, because buildView hands the new view to Modeler.
        buildModel();
        buildView();
        Modeler.init();
    }

    void buildModel() {
        BuildModel(typeof(M_FashionDress));
        Modeler = ModelerGameObj.GetComponent(typeof(M_FashionDress)) as M_FashionDress;
        Modeler.Controler = this;
    }
    void buildView() {
        BuildView("V_FashionDress");
        Viewer = ViewerGameObj.GetComponent(typeof(V_FashionDress)) as V_FashionDress;
        Modeler.Viewer = Viewer;
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
