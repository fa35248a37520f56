/*
 * Builds the equip-strength model and the "V_EquipStrength" view, hands the model this controller
 * and the view, and calls init only after both are set; Destroy releases the model before the
 * base.
 */
using UnityEngine; 

public class C_EquipStrength : ControlBase
{
    public V_EquipStrength Viewer;
    public M_EquipStrength Modeler;
	
	public C_EquipStrength (){} 

    public override void Build()
	{
        name = "EquipStrength"; 
		BuildModel(typeof(M_EquipStrength)); 
		Modeler = ModelerGameObj.GetComponent(typeof(M_EquipStrength)) as M_EquipStrength; 
		Modeler.Controler = this; 
        BuildView("V_EquipStrength");
        Viewer = ViewerGameObj.GetComponent(typeof(V_EquipStrength)) as V_EquipStrength;
		Modeler.Viewer = Viewer; 
		Modeler.init(); 
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
