/*
 * Treasure detail controller that reuses the equipment model and view component types with the
 * V_TreasureInfo prefab. Destroy removes the view and model objects itself rather than calling the
 * base Destroy.
 */
using UnityEngine;
public class C_TreasureInfo : C_EquipInfo
{
	public V_EquipInfo Viewer;
	public M_EquipInfo Modeler;
	
	public override void Build() 
	{
		name = "C_EquipInfo"; 
		BuildModel( typeof( M_EquipInfo ) );
		Modeler = ModelerGameObj.GetComponent( typeof( M_EquipInfo ) ) as M_EquipInfo;
		Modeler.Controler = this;
		
		BuildView( "V_TreasureInfo" );
		Viewer = ViewerGameObj.GetComponent( typeof( V_EquipInfo ) ) as V_EquipInfo; 
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		GameObject.Destroy(ViewerGameObj);
		GameObject.Destroy(ModelerGameObj);
	}
}
