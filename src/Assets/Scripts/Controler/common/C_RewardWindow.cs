/*
 * Connects a reward window model to an existing view object; the parameterless Build has an empty
 * body, so all setup goes through the overload taking a view and a parent.
 */
using UnityEngine;

public class C_RewardWindow : ControlBase
{
	public V_RewardWindow Viewer;
	public M_RewardWindow Modeler;
	
	public override void Build()
	{

	}
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "RewardWindow";
		GameObject g = BuildModel(typeof(M_RewardWindow));
		g.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_RewardWindow)) as M_RewardWindow;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer =  ViewerGameObj.GetComponent(typeof(V_RewardWindow)) as V_RewardWindow;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
