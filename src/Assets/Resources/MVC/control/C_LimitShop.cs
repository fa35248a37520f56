
/// <summary>
/// Creates the M_LimitShop model and the V_LimitShop view, and wires both references before init,
/// so its first request and its list building can reach the view; Destroy clears the model first.
/// </summary>
public class C_LimitShop : ControlBase
{
	public V_LimitShop Viewer;
	public M_LimitShop Modeler;
	
	public override void Build ()
	{
		name = "LimitShop";
		BuildModel (typeof(M_LimitShop));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitShop)) as M_LimitShop;
		Modeler.Controler = this;
		BuildView ("V_LimitShop");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitShop)) as V_LimitShop;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
