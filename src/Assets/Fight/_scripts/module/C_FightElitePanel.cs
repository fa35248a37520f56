/*
 * Controller for the elite panel: Build creates and initializes an M_FightElitePanel model through
 * its own BuildModel, create_view attaches the V_FightElitePanel view afterwards, and Destroy
 * removes the model before the base cleanup.
 */
using UnityEngine;
public class C_FightElitePanel : ControlBase
{
    public V_FightElitePanel Viewer;
    public new M_FightElitePanel Modeler;

    public C_FightElitePanel()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightElitePanel";

        BuildModel(typeof(M_FightElitePanel));

        Modeler.Controler = this;
        Modeler.init();
    }

    public virtual void create_view()
    {
        BuildView("V_FightElitePanel");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightElitePanel)) as V_FightElitePanel;
        Modeler.Viewer = Viewer;
    }

    /// <summary>
    /// Assigns the component to both the typed and the base Modeler and parents it under
    /// SceneConfig's Model transform.
    /// </summary>
    public override GameObject BuildModel(System.Type _ModelType)
    {
        SceneConfig sc = SceneConfig.instance();

        GameObject e;
        e = new GameObject(name);
        Modeler = e.AddComponent(_ModelType) as M_FightElitePanel;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;
        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
