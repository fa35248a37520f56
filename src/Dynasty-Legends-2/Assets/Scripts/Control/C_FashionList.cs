/*
 * Controller for the fashion list screen. It builds the M_FashionList model, then the
 * V_FashionList view, and cross-links them before calling the model's init. Destroy releases the
 * model first and then the base controller.
 */
using UnityEngine;

public class C_FashionList : ControlBase
{
    public M_FashionList Modeler = null;
    public V_FashionList Viewer = null;

    public override void Build()
    {
        name = "FashionList";
        // Keep this order: buildView writes Viewer into the Modeler that buildModel creates.
        buildModel();
        buildView();
        Modeler.init();
    }

    void buildModel()
    {
        BuildModel(typeof(M_FashionList));
        Modeler = ModelerGameObj.GetComponent(typeof(M_FashionList)) as M_FashionList;
        Modeler.Controler = this;
    }
    void buildView()
    {
        BuildView("V_FashionList");
        Viewer = ViewerGameObj.GetComponent(typeof(V_FashionList)) as V_FashionList;
        Modeler.Viewer = Viewer;
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
