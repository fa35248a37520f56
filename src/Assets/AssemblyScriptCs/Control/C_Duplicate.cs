/*
 * Controller for Duplicate whose Build creates and initialises only the model; showView builds a
 * named view later, and show and hide move that view sideways.
 */
using UnityEngine;

public class C_Duplicate : ControlBase {

		public V_Duplicate				Viewer;
		public M_Duplicate				Modeler;
		
	
		public C_Duplicate()
		{
		}
		
		
		public override void Build()
		{
			name = "Duplicate";
			
			BuildModel (typeof (M_Duplicate));		

			Modeler	= ModelerGameObj.GetComponent(typeof(M_Duplicate)) as M_Duplicate;
			
			Modeler.Controler = this;
			
			Modeler.init ();
			
			
			return;
		}
		
		/// <summary>
		/// Call after Build: it hands Viewer to Modeler, which has no viewer until then.
		/// </summary>
		public void showView(string viewname)
		{
			BuildView(viewname);
			
			Viewer	= ViewerGameObj.GetComponent(typeof(V_Duplicate)) as V_Duplicate;
			
			Modeler.Viewer = Viewer;
		}
		
		public override void show()
		{	
			if(ViewerGameObj!=null)
			{
				Vector3 temp = ViewerGameObj.transform.localPosition;
				temp.x =0;
				ViewerGameObj.transform.localPosition =temp;
				_root.MVCManagerInc.del_unuse_control();
			}
		}
	
		/// <summary>
		/// Hiding moves the view to x = 10000 instead of deactivating it, and show puts x back to
		/// 0.
		/// </summary>
		public override void hide()
		{	
			if(ViewerGameObj!=null)
			{
				Vector3 temp = ViewerGameObj.transform.localPosition;
				temp.x =10000;
				ViewerGameObj.transform.localPosition =temp;
			}
		}
		
		public override void Destroy()
		{
			Modeler.Destroy();
			base.Destroy();
		}
}
