/*
 * Builds a search-treasure row around an existing view GameObject instead of loading one. The new
 * model object is parented under _parent and linked to this controller and to the view's
 * component. The model is initialised last.
 */
using UnityEngine;

public class C_SearchTreasureItem : ControlBase 
{
    public V_SearchTreasureItem Viewer;
    public M_SearchTreasureItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "SearchTreasureItem";
        GameObject newGameobj = BuildModel(typeof(M_SearchTreasureItem));
        newGameobj.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_SearchTreasureItem)) as M_SearchTreasureItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;

        Viewer = ViewerGameObj.GetComponent(typeof(V_SearchTreasureItem)) as V_SearchTreasureItem;
        Modeler.Viewer = Viewer;

        Modeler.init();


    }

}
