/// <summary>
/// Builds a NormalCopy model, parents it under _parent, and links it to the V_NormalCopy component
/// on a viewer object the caller supplies.
/// </summary>
public class C_NormalCopy : ControlBase {

		public V_NormalCopy				Viewer;
		public M_NormalCopy				Modeler;
		
	
		public C_NormalCopy()
		{
		}
		
		
		public void Build(UnityEngine.GameObject _viewer,UnityEngine.Transform _parent)
		{
			name = "NormalCopy";
			
			UnityEngine.GameObject go = BuildModel (typeof (M_NormalCopy));		

			go.transform.parent = _parent;

			Modeler	= ModelerGameObj.GetComponent(typeof(M_NormalCopy)) as M_NormalCopy;
			
			Modeler.Controler = this;
			
			// _viewer must carry a V_NormalCopy component, or Viewer ends up null.
			ViewerGameObj = _viewer;
			
			Viewer	= ViewerGameObj.GetComponent(typeof(V_NormalCopy)) as V_NormalCopy;
			
			Modeler.Viewer = Viewer;
			
			Modeler.init ();
			
		}
}
