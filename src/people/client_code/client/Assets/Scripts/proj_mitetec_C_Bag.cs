/*
 * Creates the bag screen by building M_Bag, loading V_Bag, linking both and running init. show
 * reactivates an existing view and asks the model to refresh; before the view exists it does
 * nothing.
 */
using UnityEngine;

public class C_Bag : ControlBase {

	public V_Bag Viewer;
	public M_Bag Modeler;
	
	public override void Build()
	{
		name = "C_Bag";
		BuildModel (typeof(M_Bag));
		Modeler = ModelerGameObj.GetComponent (typeof(M_Bag)) as M_Bag;
		Modeler.Controler = this;
		
		BuildView ("V_Bag");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Bag)) as V_Bag;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();		
	}
    public override void show() {
        if (ViewerGameObj != null) {
            ViewerGameObj.SetActive(true);
            Modeler.Show();
        }
    }
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();			
	}
}
