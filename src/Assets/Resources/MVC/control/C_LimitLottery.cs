
/// <summary>
/// Creates the M_LimitLottery model and the V_LimitLottery view, links the model to this controller
/// and to the view before calling init, and on Destroy clears the model before the base teardown.
/// </summary>
public class C_LimitLottery : ControlBase
{
	public V_LimitLottery Viewer;
	public M_LimitLottery Modeler;

	public override void Build ()
	{
		name = "LimitLottery";
		BuildModel (typeof(M_LimitLottery));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitLottery)) as M_LimitLottery;
		Modeler.Controler = this;
		BuildView ("V_LimitLottery");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitLottery)) as V_LimitLottery;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
