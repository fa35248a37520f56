/*
 * Controller for FightYaoQianShu: Build creates and initializes its model, and create_view
 * attaches the V_FightYaoQianShu view when called separately.
 */
using UnityEngine;
public class C_FightYaoQianShu : ControlBase
{
    public V_FightYaoQianShu Viewer;
    public new M_FightYaoQianShu Modeler;

    public C_FightYaoQianShu()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightYaoQianShu";

        BuildModel(typeof(M_FightYaoQianShu));

        Modeler.Controler = this;
        Modeler.init();
    }

    public virtual void create_view()
    {
        BuildView("V_FightYaoQianShu");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightYaoQianShu)) as V_FightYaoQianShu;
        Modeler.Viewer = Viewer;
    }

    /// <summary>
    /// Typed and base Modeler share the new component, and the object is placed under SceneConfig's
    /// Model transform.
    /// </summary>
    public override GameObject BuildModel(System.Type _ModelType)
    {
        SceneConfig sc = SceneConfig.instance();

        GameObject e;
        e = new GameObject(name);
        Modeler = e.AddComponent(_ModelType) as M_FightYaoQianShu;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;

        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
