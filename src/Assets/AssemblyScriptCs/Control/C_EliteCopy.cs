/// <summary>
/// Wires an EliteCopy model, parented under _parent, to a viewer object the caller supplies rather
/// than one it builds.
/// </summary>
public class C_EliteCopy : ControlBase {

		public V_EliteCopy				Viewer;
		public M_EliteCopy				Modeler;
		
	
		public C_EliteCopy()
		{
		}
		
		
		public void Build(UnityEngine.GameObject _viewer,UnityEngine.Transform _parent)
		{
			name = "EliteCopy";
			
			UnityEngine.GameObject go = BuildModel (typeof (M_EliteCopy));		

			go.transform.parent = _parent;

			Modeler	= ModelerGameObj.GetComponent(typeof(M_EliteCopy)) as M_EliteCopy;
			
			Modeler.Controler = this;
			
			ViewerGameObj = _viewer;
			
			Viewer	= ViewerGameObj.GetComponent(typeof(V_EliteCopy)) as V_EliteCopy;
			
			Modeler.Viewer = Viewer;
			
			// init runs last, after Controler and Viewer are both set on the model.
			Modeler.init ();
			
		}
}
