/*
 * Builds the equip-info model component and the "V_EquipInfo" view, links both with this
 * controller, and initializes the model only once both links exist; Destroy releases the model
 * before the base.
 */
using UnityEngine; 
using SimpleJSON; 

public class C_EquipInfo : ControlBase
{
    public V_EquipInfo Viewer;
    public M_EquipInfo Modeler; 
	
	public C_EquipInfo (){} 
	
	override public void Build()
	{
		name = "C_EquipInfo"; 
		BuildModel(typeof(M_EquipInfo)); 
		Modeler = ModelerGameObj.GetComponent(typeof(M_EquipInfo)) as M_EquipInfo; 
		Modeler.Controler = this; 
		BuildView("V_EquipInfo"); 
		Viewer = ViewerGameObj.GetComponent(typeof(V_EquipInfo)) as V_EquipInfo;
		Modeler.Viewer = Viewer; 
		Modeler.init(); 
	}
	 
	override public void Destroy() 
	{
		Modeler.Destroy(); 
		base.Destroy();
	}
}
