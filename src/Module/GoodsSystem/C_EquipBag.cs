/*
 * Builds an equip-bag model component and a view from "V_EquipBag", gives the model both this
 * controller and the view, then calls init last so the model can use both. Destroy tears down the
 * model before the base, and show reactivates the view and tells the model.
 */
using UnityEngine; 
using SimpleJSON; 

public class C_EquipBag : ControlBase
{
	private V_EquipBag Viewer; 
	private M_EquipBag Modeler; 
	
	public C_EquipBag (){} 
	
	override public void Build()
	{
		name = "C_EquipBag"; 
		BuildModel(typeof(M_EquipBag)); 
		Modeler = ModelerGameObj.GetComponent(typeof(M_EquipBag)) as M_EquipBag; 
		Modeler.Controler = this; 
		BuildView("V_EquipBag"); 
		Viewer = ViewerGameObj.GetComponent(typeof(V_EquipBag)) as V_EquipBag;
		Modeler.Viewer = Viewer; 
		Modeler.init(); 
	}
	 
	override public void Destroy() 
	{
		Modeler.Destroy(); 
		base.Destroy();
	}

    public override void show()
    {
        // Without a built view object, show does nothing and the model's Show is not called.
        if (ViewerGameObj != null)
        {
            ViewerGameObj.SetActive(true);
            Modeler.Show();
        }
    }
}
