/// <summary>
/// Controller for ElitePoint: Build creates the model, builds the V_ElitePoint view and links
/// controller, model and viewer, calling init only once all three are wired.
/// </summary>
public class C_ElitePoint : ControlBase {

		public V_ElitePoint				Viewer;
		public M_ElitePoint				Modeler;
		
	
		public C_ElitePoint()
		{
		}
		
		
		public override void Build()
		{
			name = "ElitePoint";
			
			BuildModel (typeof (M_ElitePoint));		
			
			Modeler	= ModelerGameObj.GetComponent(typeof(M_ElitePoint)) as M_ElitePoint;
			
			Modeler.Controler = this;
			
			BuildView("V_ElitePoint");
			
			Viewer	= ViewerGameObj.GetComponent(typeof(V_ElitePoint)) as V_ElitePoint;
			
			Modeler.Viewer = Viewer;
			
			Modeler.init ();
		}
}
