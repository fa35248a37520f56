/*
 * Builds the M_TreasureStrength model and the V_TreasureStrength view and links the model to both
 * before running init. Destroy lets the model clean up before the base teardown.
 */
using UnityEngine;
public class C_TreasureStrength : ControlBase
{
	
	public V_TreasureStrength Viewer;
	public M_TreasureStrength Modeler;
	
	public override void Build() 
	{
		name = "C_TreasureStrength"; 
		BuildModel( typeof( M_TreasureStrength ) );
		Modeler = ModelerGameObj.GetComponent( typeof( M_TreasureStrength ) ) as M_TreasureStrength;
		Modeler.Controler = this;
		
		BuildView( "V_TreasureStrength" );
		Viewer = ViewerGameObj.GetComponent( typeof( V_TreasureStrength ) ) as V_TreasureStrength; 
		Modeler.Viewer = Viewer;

		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}

}
