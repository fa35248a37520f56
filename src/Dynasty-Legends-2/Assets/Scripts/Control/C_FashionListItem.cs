/*
 * Controller for one fashion list entry. It creates the item model under a given parent, but it
 * does not build a view of its own; it adopts a view object the caller has already created, links
 * it to the model, and initializes the model.
 */
using UnityEngine;

public class C_FashionListItem : ControlBase
{
    public M_FashionListItem Modeler = null;
    public V_FashionListItem Viewer = null;

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "C_FashionListItem";
      
        // The model object is reparented under _parent right away, so it lives in the caller's
        // hierarchy.
        GameObject modelGameObj = BuildModel(typeof(M_FashionListItem));
        modelGameObj.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_FashionListItem)) as M_FashionListItem;
        Modeler.Controler = this;

        // The caller's existing object becomes the view; it must carry a V_FashionListItem
        // component.
        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_FashionListItem)) as V_FashionListItem;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
