/*
 * Builds the SystemNotice controller by creating its model and V_SystemNotice view, linking the
 * model to both, then initializing the model.
 */
using UnityEngine; 
using SimpleJSON; 
 
public class C_SystemNotice : ControlBase { 
	 
 	public V_SystemNotice Viewer; 
	public M_SystemNotice Modeler; 
	
	public C_SystemNotice(){ 
		 
	} 
	 
 	public override void Build(){ 
 		name = "SystemNotice";
		// Build Model 
		BuildModel (typeof(M_SystemNotice)); 
		Modeler = ModelerGameObj.GetComponent(typeof(M_SystemNotice)) as M_SystemNotice; 
		Modeler.Controler = this; 
		// Build View 
		BuildView ("V_SystemNotice"); 
		Viewer = ViewerGameObj.GetComponent(typeof(V_SystemNotice)) as V_SystemNotice; 
		Modeler.Viewer = Viewer; 
		// Runs only after Controler and Viewer are both assigned, so the model is fully wired
		// before it initializes.
		Modeler.init (); 
 	} 
} 
