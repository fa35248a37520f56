/*
 * Builds one guild card from JSON. The model is parented under the given transform and a
 * V_GuildCard view is loaded and linked. init receives the JSON only after the view is attached;
 * Destroy cleans up the model first.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCard : ControlBase {
	
	public M_GuildCard Modeler;
	public V_GuildCard Viewer;
	
	public void Build (Transform _parent,JSONNode _json)
	{
		this.name = "M_GuildCard";
		BuildModel(typeof(M_GuildCard));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent<M_GuildCard>();
		Modeler.Controler = this;
		ViewerGameObj = (GameObject)BuildView ("V_GuildCard");
		Viewer = ViewerGameObj.GetComponent<V_GuildCard>();
		Modeler.Viewer = Viewer;
		
		Modeler.init (_json);
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
