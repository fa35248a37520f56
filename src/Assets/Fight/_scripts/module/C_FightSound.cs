/*
 * Controller for fight sound: Build creates and initializes an M_FightSound model, and create_view
 * attaches the V_FightSound view when called.
 */
using UnityEngine;
public class C_FightSound : ControlBase
{
    public V_FightSound Viewer;
    public new M_FightSound Modeler;

    public C_FightSound()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightSound";

        BuildModel(typeof(M_FightSound));

        Modeler.Controler = this;
        Modeler.init();
    }
    public virtual void create_view()
    {
        BuildView("V_FightSound");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightSound)) as V_FightSound;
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
        Modeler = e.AddComponent(_ModelType) as M_FightSound;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;
        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
