/*
 * Controller for the fight map: Build creates and initializes an M_FightMap model, and create_view
 * attaches the V_FightMap view when called.
 */
using UnityEngine;
public class C_FightMap : ControlBase
{
    public V_FightMap Viewer;
    public new M_FightMap Modeler;

    public C_FightMap()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightMap";

        BuildModel(typeof(M_FightMap));

        Modeler.Controler = this;
        Modeler.init();
    }
    public virtual void create_view()
    {
        BuildView("V_FightMap");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightMap)) as V_FightMap;
        Modeler.Viewer = Viewer;
    }

    /// <summary>
    /// Typed and base Modeler get the same component, which is parented under SceneConfig's Model
    /// transform.
    /// </summary>
    public override GameObject BuildModel(System.Type _ModelType)
    {
        SceneConfig sc = SceneConfig.instance();

        GameObject e;
        e = new GameObject(name);
        Modeler = e.AddComponent(_ModelType) as M_FightMap;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;
        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
