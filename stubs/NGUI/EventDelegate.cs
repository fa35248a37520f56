// Stand-in for NGUI's EventDelegate in the project's form: a target's method called by name with an EventData, or a callback.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethod;
	EventData mData;
	Callback mCall;

	public EventDelegate(Callback call) { mCall = call; }
	public EventDelegate(MonoBehaviour target, string method, EventData data = null) { mTarget = target; mMethod = method; mData = data; }

	public void Execute()
	{
		if (mCall != null) { mCall(); return; }
		if (mTarget == null) return;
		MethodInfo best = null;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == mMethod && m.GetParameters().Length <= 1 && (best == null || best.GetParameters().Length == 0 && mData != null)) best = m;
		if (best == null) { Debug.LogWarning("EventDelegate: no method " + mMethod + " on " + mTarget.GetType()); return; }
		best.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, best.GetParameters().Length == 1 ? new object[] { mData } : null, null);
	}

	public override bool Equals(object o)
	{
		EventDelegate d = o as EventDelegate;
		return d != null && (mCall != null ? mCall.Equals(d.mCall) : (object)mTarget == d.mTarget && mMethod == d.mMethod);
	}
	public override int GetHashCode() { return mMethod != null ? mMethod.GetHashCode() : 0; }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) list[i].Execute();
	}

	public static void Add(List<EventDelegate> list, Callback call)
	{
		EventDelegate d = new EventDelegate(call);
		if (!list.Contains(d)) list.Add(d);
	}

	public static void Set(List<EventDelegate> list, Callback call)
	{
		list.Clear();
		list.Add(new EventDelegate(call));
	}
}
