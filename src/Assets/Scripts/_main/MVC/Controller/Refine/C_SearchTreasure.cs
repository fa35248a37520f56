/*
 * Builds the search-treasure screen. It creates the model component and the V_SearchTreasure view
 * and links each to the other and to this controller, calling init only after both links are set.
 */
using UnityEngine;
using SimpleJSON;


public class C_SearchTreasure : ControlBase {

    public V_SearchTreasure Viewer;
    public M_SearchTreasure Modeler;

    public override void Build()
    {
        name = "SearchTreasure";

        BuildModel(typeof(M_SearchTreasure));
        Modeler = ModelerGameObj.GetComponent(typeof(M_SearchTreasure)) as M_SearchTreasure;
        Modeler.Controler = this;

        BuildView("V_SearchTreasure");
        Viewer = ViewerGameObj.GetComponent(typeof(V_SearchTreasure)) as V_SearchTreasure;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }



}
