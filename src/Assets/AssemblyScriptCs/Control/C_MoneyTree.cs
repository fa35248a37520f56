/// <summary>
/// Controller for MoneyTree: Build creates the model and the V_MoneyTree view, sets the model's
/// controller and viewer references, then calls init last.
/// </summary>
public class C_MoneyTree : ControlBase {

		public V_MoneyTree				Viewer;
		public M_MoneyTree				Modeler;
		
	
		public C_MoneyTree()
		{
		}
		
		
		public override void Build()
		{
			name = "MoneyTree";
			
			BuildModel (typeof (M_MoneyTree));		
			
			Modeler	= ModelerGameObj.GetComponent(typeof(M_MoneyTree)) as M_MoneyTree;
			
			Modeler.Controler = this;
			
			BuildView("V_MoneyTree");
			
			Viewer	= ViewerGameObj.GetComponent(typeof(V_MoneyTree)) as V_MoneyTree;
			
			Modeler.Viewer = Viewer;
			
			Modeler.init ();
		}
}
