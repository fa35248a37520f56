/*
 * Builds the people-info panel: adds the model, then the view, links both to each other and to
 * this controller, and only then calls init, which needs Viewer set.
 */
using UnityEngine;

public class C_PeopleInfo : ControlBase {

	public V_PeopleInfo Viewer;
	public M_PeopleInfo Modeler;
	
	public override void Build(){
		name = "PeopleInfo";
		BuildModel (typeof(M_PeopleInfo));
		Modeler = ModelerGameObj.GetComponent (typeof(M_PeopleInfo)) as M_PeopleInfo;
		Modeler.Controler = this;
		
		BuildView("V_PeopleInfo");
		Viewer = ViewerGameObj.GetComponent (typeof(V_PeopleInfo)) as V_PeopleInfo;
		Modeler.Viewer = Viewer;

		Modeler.init ();
	}
}
