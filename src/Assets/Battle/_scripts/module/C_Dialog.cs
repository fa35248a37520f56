/*
 * Controller for the dialog module: Build creates and initializes an M_Dialog model, and
 * create_view, called separately, loads the V_Dialog view and hands it to the model.
 */
using UnityEngine;
public class C_Dialog : ControlBase
{
    public V_Dialog Viewer;
    public new M_Dialog Modeler;

    public C_Dialog()
        : base()
    {

    }

    public override void Build()
    {
        name = "Dialog";

        BuildModel(typeof(M_Dialog));

        Modeler.Controler = this;

        Modeler.init();
    }

    public virtual void create_view()
    {
        BuildView("V_Dialog");

        Viewer = ViewerGameObj.GetComponent(typeof(V_Dialog)) as V_Dialog;
        Modeler.Viewer = Viewer;
    }

    /// <summary>
    /// Keeps the typed Modeler and base.Modeler on the same component, and parents the new model
    /// object under SceneConfig's Model transform.
    /// </summary>
    public override GameObject BuildModel(System.Type _ModelType)
    {
        SceneConfig sc = SceneConfig.instance();

        GameObject e;
        e = new GameObject(name);
        Modeler = e.AddComponent(_ModelType) as M_Dialog;
        base.Modeler = Modeler;
        Modeler._root = _root;
        Modeler.Controler = this;

        e.transform.parent = sc.Model;

        ModelerGameObj = e;

        return e;
    }
}
