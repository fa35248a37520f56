/*
 * Controller for the fashion dress house screen. It creates the M_FashionDressHouse model and the
 * V_FashionDressHouse view, connects model, view and controller, and initializes the model once
 * both are wired. Destroy tears down the model before the base cleanup.
 */
using UnityEngine;

public class C_FashionDressHouse : ControlBase
{
    public M_FashionDressHouse Modeler = null;
    public V_FashionDressHouse Viewer = null;

    public override void Build()
    {
        name = "FashionDressHouse";
        buildModel();
        buildView();
        // init runs last, so it can rely on both Controler and Viewer already being set on the
        // model.
        Modeler.init();
    }

    void buildModel()
    {
        BuildModel(typeof(M_FashionDressHouse));
        Modeler = ModelerGameObj.GetComponent(typeof(M_FashionDressHouse)) as M_FashionDressHouse;
        Modeler.Controler = this;
    }
    void buildView()
    {
        BuildView("V_FashionDressHouse");
        Viewer = ViewerGameObj.GetComponent(typeof(V_FashionDressHouse)) as V_FashionDressHouse;
        Modeler.Viewer = Viewer;
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
