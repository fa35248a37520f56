/// <summary>
/// Builds the PointDrop model and view, links both to this controller and to each other, and calls
/// the model's init only after both references are set. Destroy lets the model clean up before the
/// base teardown runs.
/// </summary>
public class C_PointDrop : ControlBase
{
    public V_PointDrop Viewer;
    public M_PointDrop Modeler;

    public override void Build()
    {
        this.name = "PointDrop";
        BuildModel(typeof(M_PointDrop));
        Modeler = ModelerGameObj.GetComponent(typeof(M_PointDrop)) as M_PointDrop;
        Modeler.Controler = this;
        BuildView("V_PointDrop");
        Viewer = ViewerGameObj.GetComponent(typeof(V_PointDrop)) as V_PointDrop;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
