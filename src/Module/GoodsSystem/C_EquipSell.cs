/*
 * Pairs an equip-sell model with the shared "V_GoodsSell" view, which is why the view field is
 * typed V_GoodsSell; both links are set before the model's init, and Destroy releases the model
 * first.
 */
using UnityEngine; 
using SimpleJSON; 

public class C_EquipSell : ControlBase
{
	private V_GoodsSell Viewer; 
	private M_EquipSell Modeler; 
	
	public C_EquipSell (){} 
	
	override public void Build()
	{
		name = "C_EquipSell"; 
		BuildModel(typeof(M_EquipSell)); 
		Modeler = ModelerGameObj.GetComponent(typeof(M_EquipSell)) as M_EquipSell; 
		Modeler.Controler = this; 
		BuildView("V_GoodsSell"); 
		Viewer = ViewerGameObj.GetComponent(typeof(V_GoodsSell)) as V_GoodsSell;
		Modeler.Viewer = Viewer; 
		Modeler.init(); 
	}
	 
	override public void Destroy() 
	{
		Modeler.Destroy(); 
		base.Destroy();
	}
}
