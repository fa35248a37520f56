/*
 * Builds the gallery screen by creating M_Atlas, loading V_Atlas and linking them. init runs last
 * because it reads Viewer.
 */
using UnityEngine;
public class C_Atlas : ControlBase
{
	public V_Atlas Viewer;
	public M_Atlas Modeler;
	
	public override void Build() 
	{
		name = "Atlas"; 
		BuildModel( typeof( M_Atlas ) );
		Modeler = ModelerGameObj.GetComponent( typeof( M_Atlas ) ) as M_Atlas;
		Modeler.Controler = this;

		BuildView( "V_Atlas" );
		Viewer = ViewerGameObj.GetComponent( typeof( V_Atlas ) ) as V_Atlas; 
		Modeler.Viewer = Viewer;

		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();			
	}
}
