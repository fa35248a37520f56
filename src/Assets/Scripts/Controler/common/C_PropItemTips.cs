/*
 * Sets up a prop item tip as a linked controller, model and view, either loading its own
 * "V_PropItemTips" view or adopting a view object passed in along with a parent transform.
 */
using UnityEngine;

public class C_PropItemTips : ControlBase
{
    public V_PropItemTips Viewer;
    public M_PropItemTips Modeler;

    public override void Build()
    {
        name = "PropItemTips";
        GameObject g = BuildModel(typeof(M_PropItemTips));

        Modeler = ModelerGameObj.GetComponent(typeof(M_PropItemTips)) as M_PropItemTips;
        Modeler.Controler = this;

        BuildView("V_PropItemTips");
        Viewer = ViewerGameObj.GetComponent(typeof(V_PropItemTips)) as V_PropItemTips;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    /// <summary>
    /// Unlike the parameterless Build, this one reparents the model under _parent and uses the
    /// caller's _viewer instead of loading a view, so the view's placement is up to the caller.
    /// </summary>
    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "PropItemTips";
        GameObject g = BuildModel(typeof(M_PropItemTips));
        g.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_PropItemTips)) as M_PropItemTips;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_PropItemTips)) as V_PropItemTips;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
}
