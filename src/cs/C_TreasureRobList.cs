/*
 * Builds the list screen: it creates the model, loads the view by name, links the two, and calls
 * init last, once the model holds both references.
 */
using UnityEngine;

public class C_TreasureRobList : ControlBase
{
	public V_TreasureRobList Viewer;
	public M_TreasureRobList Modeler;

	public override void Build()
	{
		name = "TreasureRobList";
		BuildModel(typeof(M_TreasureRobList));
		Modeler = ModelerGameObj.GetComponent(typeof(M_TreasureRobList)) as M_TreasureRobList;
		Modeler.Controler = this;

		BuildView("V_TreasureRobList");
		Viewer = ViewerGameObj.GetComponent(typeof(V_TreasureRobList)) as V_TreasureRobList;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
