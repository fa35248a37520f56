/*
 * Builds a model, links it back to this controller, builds the view, hands the view to the model
 * and only then initializes the model.
 */
using UnityEngine;

public class C_MysticalPeople : ControlBase
{
	public V_MysticalPeople Viewer;
	public M_MysticalPeople Modeler;
	// Use this for initialization
	public override void Build()
	{
		name = "MysticalPeople";
		
		BuildModel(typeof(M_MysticalPeople));
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_MysticalPeople)) as M_MysticalPeople;
		Modeler.Controler = this;
		
		BuildView("V_MysticalPeople");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_MysticalPeople)) as V_MysticalPeople;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		// The model is destroyed before the base controller's own Destroy runs.
		Modeler.Destroy();
		base.Destroy();
	}
}
