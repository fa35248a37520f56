/*
 * Builds and inits the ranking model; ShowView later loads a named view and gives the model its
 * V_RankingWindow, and Destroy lets the model unregister events first.
 */
using UnityEngine;


public class C_RankingWindow : ControlBase {
	
	public V_RankingWindow Viewer = null;
	
	public M_RankingWindow Modeler = null;
	
	public override void Build(){
		name = "RankingWindow";
		
		BuildModel(typeof(M_RankingWindow));
		
		Modeler = (M_RankingWindow)ModelerGameObj.GetComponent(typeof(M_RankingWindow));
		Modeler.Controler = this;
		
		Modeler.init();
	}
	
	public void ShowView(string view){
		BuildView(view);		
		Viewer = (V_RankingWindow)ViewerGameObj.GetComponent(typeof(V_RankingWindow));
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
	}
}
