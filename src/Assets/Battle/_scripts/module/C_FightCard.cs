/*
 * Controller for one fight card: Build creates and initializes an M_FightCard model, create_view
 * attaches a V_FightCard view to it, and Destroy removes the model before the base cleanup.
 */
using UnityEngine;
public class C_FightCard : ControlBase
{
    public V_FightCard Viewer;
    public new M_FightCard Modeler;

    public C_FightCard()
        : base()
    {

    }

    public override void Build()
    {
        name = "FightCard";

        BuildModel(typeof(M_FightCard));

        Modeler.Controler = this;
        Modeler.init();
    }

    public virtual void create_view()
    {
        BuildView("V_FightCard");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightCard)) as V_FightCard;
        Modeler.Viewer = Viewer;
    }

    /// <summary>
    /// Sets both the typed and the base Modeler to the new component, so base code and this class
    /// see the same model, then places the object under SceneConfig's Model transform.
    /// </summary>
    public override GameObject BuildModel(System.Type _ModelType)
    {
        SceneConfig sc = SceneConfig.instance();

        GameObject e;
        e = new GameObject(name);
        Modeler = e.AddComponent(_ModelType) as M_FightCard;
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
