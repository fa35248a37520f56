/*
 * Builds one gallery row around an existing view object. The model goes under _parent and receives
 * the V_AtlasItemList component found on _viewer before init runs.
 */
using UnityEngine;
public class C_AtlasItemList : ControlBase
{
	public C_AtlasItemList Viewer;
	public M_AtlasItemList Modeler;
	
	public void Build(GameObject _viewer, Transform _parent) 
	{
		name = "AtlasItemList"; 
		GameObject model = BuildModel( typeof( M_AtlasItemList ) );
		model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent( typeof( M_AtlasItemList ) ) as M_AtlasItemList;

		ViewerGameObj = _viewer;
		Modeler.Controler = this;
		Modeler.Viewer = ViewerGameObj.GetComponent( typeof( V_AtlasItemList ) ) as V_AtlasItemList; 

		Modeler.init();
		
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();			
	}
}
