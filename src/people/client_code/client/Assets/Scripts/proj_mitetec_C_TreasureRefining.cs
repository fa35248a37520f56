/*
 * Builds the M_TreasureRefining model and the V_TreasureRefining view and links the model to both
 * before running init. Destroy lets the model clean up before the base teardown.
 */
using UnityEngine; 

public class C_TreasureRefining : ControlBase
{
	
	public V_TreasureRefining Viewer;
	public M_TreasureRefining Modeler;
	
	public override void Build() 
	{
		name = "C_TreasureRefining"; 
		BuildModel( typeof( M_TreasureRefining ) );
		Modeler = ModelerGameObj.GetComponent( typeof( M_TreasureRefining ) ) as M_TreasureRefining;
		Modeler.Controler = this;
		
		BuildView( "V_TreasureRefining" );
		Viewer = ViewerGameObj.GetComponent( typeof( V_TreasureRefining ) ) as V_TreasureRefining; 
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
