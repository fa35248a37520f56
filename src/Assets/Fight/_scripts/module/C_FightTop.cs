/*
 * Controller for the fight top bar: Build creates and initializes an M_FightTop model, and
 * create_view attaches the V_FightTop view when called.
 */
using UnityEngine;
public class C_FightTop : ControlBase
{
    public V_FightTop Viewer;
    public new M_FightTop Modeler;

    public C_FightTop()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightTop";

        BuildModel(typeof(M_FightTop));

        Modeler.Controler = this;
        Modeler.init();
    }
    public virtual void create_view()
    {
        BuildView("V_FightTop");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightTop)) as V_FightTop;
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
        Modeler = e.AddComponent(_ModelType) as M_FightTop;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;
        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
