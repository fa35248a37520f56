/*
 * Sets up one mail entry. Build reuses a view object that already exists instead of building one,
 * and puts the new M_MailItem model object under the given parent. It then links controller, model
 * and view and calls the model's init last.
 */
using UnityEngine;

public class C_MailItem : ControlBase {
    public V_MailItem Viewer;
    public M_MailItem Modeler;
    public C_MailItem()
    {
        
    }

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "MailItem";
        GameObject _model = this.BuildModel(typeof(M_MailItem));
        // Parenting the model object keeps it under the given transform in the hierarchy.
        _model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_MailItem)) as M_MailItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_MailItem)) as V_MailItem;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

}
