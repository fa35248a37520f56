global using UIConfJson = SimpleJSON.JSONNode;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Reflection;

// Keeps the open controllers by name. An MVCConfig entry is {"controls":["C_X",...],"hide":["C_Y",...]}:
// its controls are shown (built by class name if missing), those in hide are hidden and kept,
// all others are deleted, at once or (false) when del_unuse_control runs.
public class MVCManager
{
	public MainCore _root;
	Dictionary<string, ControlBase> _controls = new Dictionary<string, ControlBase>();
	List<ControlBase> _unuse = new List<ControlBase>();

	// Registers ctrl under name and builds it; a control already open under that name is shown instead.
	public void add_control(string name, ControlBase ctrl = null)
	{
		if (_controls.ContainsKey(name))
		{
			_controls[name].show();
			return;
		}
		if (ctrl == null) return;
		_controls[name] = ctrl;
		ctrl.Build();
	}

	public void add_control_json(JSONNode entry, bool delUnuse = true)
	{
		JSONNode controls = entry["controls"], hide = entry["hide"];
		_unuse.Clear();
		foreach (KeyValuePair<string, ControlBase> p in _controls)
			if (!has(controls, p.Key) && !has(hide, p.Key)) _unuse.Add(p.Value);
		for (int i = 0; i < hide.Count; i++) hide_control(hide[i]);
		for (int i = 0; i < controls.Count; i++)
		{
			string name = controls[i];
			if (_controls.ContainsKey(name)) _controls[name].show();
			else add_control(name, Activator.CreateInstance(Type.GetType(name)) as ControlBase);
		}
		if (delUnuse) del_unuse_control();
	}

	static bool has(JSONNode list, string name)
	{
		for (int i = 0; i < list.Count; i++)
			if ((string)list[i] == name) return true;
		return false;
	}

	public ModelBase get_model(string name)
	{
		ControlBase c;
		return _controls.TryGetValue(name, out c) ? c.Modeler : null;
	}

	public void del_control(string name)
	{
		ControlBase c;
		if (!_controls.TryGetValue(name, out c)) return;
		_controls.Remove(name);
		c.Destroy();
	}

	public void hide_control(string name)
	{
		if (_controls.ContainsKey(name)) _controls[name].hide();
	}

	public void del_unuse_control()
	{
		List<ControlBase> unuse = _unuse;
		_unuse = new List<ControlBase>();
		foreach (KeyValuePair<string, ControlBase> p in new List<KeyValuePair<string, ControlBase>>(_controls))
			if (unuse.Contains(p.Value)) del_control(p.Key);
	}

	// Calls method on the controller's model: with data, the overload of one parameter that takes it; else the one without.
	public void send(string name, string method, object data = null)
	{
		ModelBase m = get_model(name);
		if (m == null) return;
		foreach (MethodInfo f in m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			ParameterInfo[] ps = f.GetParameters();
			if (f.Name == method && ps.Length == (data == null ? 0 : 1) && (data == null || ps[0].ParameterType.IsInstanceOfType(data)))
			{
				f.Invoke(m, data == null ? null : new object[] { data });
				return;
			}
		}
	}
}
