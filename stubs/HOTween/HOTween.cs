// Stand-in for HOTween: HOTween.To moves a field or property of any object to a value over time on the engine clock.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string name, object endValue) { props.Add(new KeyValuePair<string, object>(name, endValue)); return this; }
		public TweenParms Ease(EaseType e) { ease = e; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback f) { onComplete = f; return this; }
	}

	// Also the object that drives the running tweens each frame.
	public class HOTween : MonoBehaviour
	{
		class Tween { public object target; public float duration, time; public TweenParms parms; public object[] from; }

		static HOTween runner;
		readonly List<Tween> tweens = new List<Tween>();

		public static void To(object target, float duration, TweenParms parms)
		{
			if (runner == null) runner = new GameObject("HOTween").AddComponent<HOTween>();
			runner.tweens.Add(new Tween { target = target, duration = duration, parms = parms });
		}

		void Update()
		{
			foreach (Tween tw in tweens.ToArray())
			{
				if (tw.target is Object && (Object)tw.target == null) { tweens.Remove(tw); continue; }
				tw.time += Time.deltaTime;
				if (tw.time < tw.parms.delay) continue;
				List<KeyValuePair<string, object>> props = tw.parms.props;
				if (tw.from == null) tw.from = props.ConvertAll(p => Member(tw.target, p.Key, null)).ToArray();
				float t = tw.duration > 0f ? Mathf.Clamp01((tw.time - tw.parms.delay) / tw.duration) : 1f;
				float e = tw.parms.ease == EaseType.EaseOutQuad ? t * (2f - t) : t;
				for (int i = 0; i < props.Count; i++)
					Member(tw.target, props[i].Key, Lerp(tw.from[i], props[i].Value, e));
				if (t < 1f) continue;
				tweens.Remove(tw);
				if (tw.parms.onComplete != null) tw.parms.onComplete();
			}
		}

		static object Lerp(object a, object b, float t)
		{
			if (b is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
			return (float)a + ((float)b - (float)a) * t;
		}

		// Reads the named field or property, or writes it when a value is given.
		static object Member(object target, string name, object value)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			PropertyInfo p = target.GetType().GetProperty(name, all);
			FieldInfo f = p == null ? target.GetType().GetField(name, all) : null;
			if (value == null) return p != null ? p.GetValue(target) : f.GetValue(target);
			if (p != null) p.SetValue(target, value); else f.SetValue(target, value);
			return null;
		}
	}
}
