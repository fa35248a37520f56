/*
 * Creates an M_GeneralsSell model and the V_GoodsSell view, and links the view to the model before
 * the model's init runs. Destroy runs the model's teardown before the base teardown.
 */
using UnityEngine;
/*
 * 将领卖出
 * */
public class C_GeneralsSell : ControlBase
{
	
	private V_GoodsSell Viewer;
	private M_GeneralsSell Modeler;
	public override void Build()
	{
		name = "C_EquipSell";
		
		BuildModel(typeof(M_GeneralsSell));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GeneralsSell)) as M_GeneralsSell;
		Modeler.Controler = this;
		BuildView("V_GoodsSell");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_GoodsSell)) as V_GoodsSell;
		Modeler.Viewer = Viewer;

		Modeler.init();
	}
	
	public override void Destroy()
	{

		Modeler.Destroy();
		base.Destroy();
	}
}
