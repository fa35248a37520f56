/// <summary>
/// Controller for MoneyTreeRewards: Build creates the model and the V_MoneyTreeRewards view, links
/// them, and calls init once both links are set.
/// </summary>
public class C_MoneyTreeRewards : ControlBase {

		public V_MoneyTreeRewards				Viewer;
		public M_MoneyTreeRewards				Modeler;
		
	
		public C_MoneyTreeRewards()
		{
		}
		
		
		public override void Build()
		{
			name = "MoneyTreeRewards";
			
			BuildModel (typeof (M_MoneyTreeRewards));		
			
			Modeler	= ModelerGameObj.GetComponent(typeof(M_MoneyTreeRewards)) as M_MoneyTreeRewards;
			
			Modeler.Controler = this;
			
			BuildView("V_MoneyTreeRewards");
			
			Viewer	= ViewerGameObj.GetComponent(typeof(V_MoneyTreeRewards)) as V_MoneyTreeRewards;
			
			Modeler.Viewer = Viewer;
			
			Modeler.init ();
		}
		
		/// <summary>
		/// Tears down the model first, then runs the base controller teardown.
		/// </summary>
		public override void Destroy()
		{
			Modeler.Destroy();
			base.Destroy();
		}
}
