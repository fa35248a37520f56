/*
 * Controller for a fight effect: Build creates and initializes an M_FightFx model, and create_view
 * instantiates a named effect prefab as its view and hands the V_FightFx component to the model.
 */
using UnityEngine;
public class C_FightFx : ControlBase
{
    public V_FightFx Viewer;
    public new M_FightFx Modeler;

    public C_FightFx()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightFx";

        BuildModel(typeof(M_FightFx));

        Modeler.Controler = this;
        Modeler.init();
    }

    public virtual void create_view(string _v_name)
    {
        //生成UI
        SceneConfig sc = SceneConfig.instance();
        GameObject newUI;
        // The prefab is loaded from Fx/ plus the given name, and the instance takes that name.
        newUI = UnityEngine.Object.Instantiate(sc.Load("Fx/" + _v_name)) as GameObject;
        Transform NUT;
        NUT = newUI.transform;
        newUI.name = _v_name;
        //设置位置
        NUT.parent = sc.NGUIRoot;

        // Reset after parenting under NGUIRoot, so the effect sits at the root's origin at unit
        // scale.
        NUT.localPosition = new Vector3(0, 0, 0);
        NUT.localScale = new Vector3(1, 1, 1);
        //生成脚本
        ViewerGameObj = newUI;
        Viewer = ViewerGameObj.GetComponent(typeof(V_FightFx)) as V_FightFx;
        Modeler.Viewer = Viewer;
    }

    /// <summary>
    /// Typed and base Modeler share the new component, which is parented under SceneConfig's Model
    /// transform.
    /// </summary>
    public override GameObject BuildModel(System.Type _ModelType)
    {
        SceneConfig sc = SceneConfig.instance();

        GameObject e;
        e = new GameObject(name);
        Modeler = e.AddComponent(_ModelType) as M_FightFx;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;
        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
