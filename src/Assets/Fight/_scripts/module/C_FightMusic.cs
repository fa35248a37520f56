/*
 * Controller for fight music: Build creates and initializes an M_FightMusic model, and create_view
 * attaches the V_FightMusic view when called.
 */
using UnityEngine;
public class C_FightMusic : ControlBase
{
    public V_FightMusic Viewer;
    public new M_FightMusic Modeler;

    public C_FightMusic()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightMusic";

        BuildModel(typeof(M_FightMusic));

        Modeler.Controler = this;
        Modeler.init();
    }
    public virtual void create_view()
    {
        BuildView("V_FightMusic");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightMusic)) as V_FightMusic;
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
        Modeler = e.AddComponent(_ModelType) as M_FightMusic;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;
        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
