/*
 * Builds and owns one view and model pair of game objects. BuildView instantiates a view prefab
 * under the NGUI root, and BuildModel creates an object carrying a model component that points
 * back at this controller. Build(EventCenter) ties the model to the view and to a message center.
 * show, hide and Destroy then act on the objects kept in the shared fields.
 */
using UnityEngine;
using System;

public class ControlBase
{
	public ViewBase Viewer;
	public ModelBase Modeler;
	public GameObject ViewerGameObj;
	public GameObject ModelerGameObj;
	public MainCore _root;
	
	public string name = "ControlBase";
	
	public ControlBase()
	{
		// The root is read from the SceneConfig singleton at construction, so it must already be
		// set there; BuildModel passes it on to the model.
		_root = SceneConfig.instance()._root;
	}
	
	public virtual void show() {
		if ( ViewerGameObj!= null) ViewerGameObj.active = true;
	}
	
	public virtual void hide() {
		if ( ViewerGameObj!= null) ViewerGameObj.active = false;
	}
	
	public virtual void Destroy() {
		if(ViewerGameObj != null)
		{
			UnityEngine.Object.Destroy(ViewerGameObj);
			ViewerGameObj = null;
		}
		if(ModelerGameObj != null)
		{
			UnityEngine.Object.Destroy(ModelerGameObj);
			ModelerGameObj = null;
		}
	}
	
	public virtual void Build() { }
	
	public virtual void Build(EventCenter _perDefinedMsger) {
		// Order matters: the model object must exist before BuildMsger parents its "Msg" object
		// under it, and the view must exist before its ViewBase is handed to the model.
		BuildView("GameObject");	
		BuildModel(typeof(ModelBase));
		EventCenter _EventMsger = BuildMsger(_perDefinedMsger);
		ModelBase _ModelBase = ModelerGameObj.GetComponent(typeof(ModelBase)) as ModelBase;
		_ModelBase.Viewer = ViewerGameObj.GetComponent(typeof(ViewBase)) as ViewBase;
		_ModelBase.Msger = _EventMsger;
	}
	
	public virtual GameObject BuildView(string _ViewName) {
		SceneConfig _Config = SceneConfig.instance();
		GameObject _NewGo;
		
		// The root config flag picks the prefab folder, e.g. _ViewName "Bag" loads "View/Bag" when
		// IsPrototype is false and "PrototypeView/Bag" when true.
		if(_root.Config["IsPrototype"].AsBool)
			_NewGo = GameObject.Instantiate( _Config.Load("PrototypeView/" + _ViewName)  as GameObject) as GameObject;
		else
			_NewGo = GameObject.Instantiate( _Config.Load("View/" + _ViewName)  as GameObject) as GameObject;
		
		Transform t = _NewGo.transform;
		_NewGo.name = _ViewName;
		t.parent = _Config.NGUIRoot;
		t.localPosition = new Vector3(0,0,0);
		t.localScale = new Vector3(1,1,1);
		ViewerGameObj = _NewGo;
		Viewer = ViewerGameObj.GetComponent(typeof(ViewBase)) as ViewBase;
		
		return _NewGo;
	}
	
	
	public virtual GameObject BuildModel(System.Type _ModelType) {
		SceneConfig _Config = SceneConfig.instance();
		// The model object is named after the name field, which is "ControlBase" unless changed.
		GameObject _NewGo = new GameObject(name);
		Modeler = _NewGo.AddComponent(_ModelType) as ModelBase;
		Modeler._root = _root;
		Modeler.Controler = this;	
		_NewGo.transform.parent = _Config.Model;
		ModelerGameObj = _NewGo;
		return _NewGo;
	}
	
	public virtual EventCenter BuildMsger(EventCenter _perDefinedMsger) {
		GameObject _NewGo = new GameObject("Msg");
		EventCenter Msger;
		// A message center passed in is reused and the "Msg" object stays empty; otherwise a new
		// EventCenter component is added to that object.
		if (_perDefinedMsger == null) 
			Msger = _NewGo.AddComponent("EventCenter") as EventCenter;
		else
			Msger = _perDefinedMsger;	
		_NewGo.transform.parent = ModelerGameObj.transform;
		return Msger;
	}
}
