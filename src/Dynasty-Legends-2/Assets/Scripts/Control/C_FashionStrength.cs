/*
 * Controller for the fashion strength screen. It builds the M_FashionStrength model and the
 * V_FashionStrength view, wires the model to the controller and the view, then initializes the
 * model. Destroy clears the model before the base controller's own teardown.
 */
using UnityEngine;

public class C_FashionStrength : ControlBase
{
    public M_FashionStrength Modeler = null;
    public V_FashionStrength Viewer = null;

    public override void Build()
    {
        name = "FashionStrength";
        buildModel();
        buildView();
        // init is called only after both links are set, since the model may touch Viewer there.
        Modeler.init();
    }

    void buildModel()
    {
        BuildModel(typeof(M_FashionStrength));
        Modeler = ModelerGameObj.GetComponent(typeof(M_FashionStrength)) as M_FashionStrength;
        Modeler.Controler = this;
    }
    void buildView()
    {
        BuildView("V_FashionStrength");
        Viewer = ViewerGameObj.GetComponent(typeof(V_FashionStrength)) as V_FashionStrength;
        Modeler.Viewer = Viewer;
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
