// Stand-in for HOTween (Holoville.HOTween; not the real library): HOTween.To tweens numeric fields/properties of an object over frame time, with OnUpdate/OnComplete callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenDelegate
	{
		public delegate void TweenCallback ();
		public delegate void TweenCallbackWParms (TweenEvent p_callbackData);
	}

	public class TweenEvent
	{
		public object[] parms { get; internal set; }
	}

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal TweenDelegate.TweenCallback onUpdate, onComplete;
		internal TweenDelegate.TweenCallbackWParms onUpdateWParms, onCompleteWParms;
		internal object[] onUpdateParms, onCompleteParms;

		public TweenParms Prop (string p_propName, object p_endVal) { props.Add(new KeyValuePair<string, object>(p_propName, p_endVal)); return this; }
		public TweenParms OnUpdate (TweenDelegate.TweenCallback p_function) { onUpdate = p_function; return this; }
		public TweenParms OnUpdate (TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { onUpdateWParms = p_function; onUpdateParms = p_funcParms; return this; }
		public TweenParms OnComplete (TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
		public TweenParms OnComplete (TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { onCompleteWParms = p_function; onCompleteParms = p_funcParms; return this; }
	}

	public class Tweener
	{
		/// <summary>
		/// Only numeric values convert here; a Vector3 or Color end value throws on the cast,
		/// unlike HOTween, which tweens those types.
		/// </summary>
		const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly double[] from, to;
		float elapsed;

		internal Tweener (object p_target, float p_duration, TweenParms p_parms)
		{
			target = p_target;
			duration = p_duration;
			parms = p_parms;
			from = new double[parms.props.Count];
			to = new double[parms.props.Count];
			for (int i = 0; i < from.Length; i++)
			{
				from[i] = Convert.ToDouble(GetValue(parms.props[i].Key));
				to[i] = Convert.ToDouble(parms.props[i].Value);
			}
		}

		internal bool isDead { get { UnityEngine.Object o = target as UnityEngine.Object; return (object)o != null && o == null; } }

		object GetValue (string name)
		{
			FieldInfo f = target.GetType().GetField(name, Flags);
			return f != null ? f.GetValue(target) : target.GetType().GetProperty(name, Flags).GetValue(target, null);
		}

		void SetValue (string name, double value)
		{
			FieldInfo f = target.GetType().GetField(name, Flags);
			PropertyInfo p = f == null ? target.GetType().GetProperty(name, Flags) : null;
			Type type = f != null ? f.FieldType : p.PropertyType;
			object v = Convert.ChangeType(type == typeof(int) || type == typeof(long) ? Math.Round(value) : value, type);
			if (f != null) f.SetValue(target, v);
			else p.SetValue(target, v, null);
		}

		/// 前进 dt 秒（缓动：二次缓出）；结束时返回 true。
		internal bool Step (float dt)
		{
			elapsed += dt;
			float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
			float e = t * (2f - t);
			for (int i = 0; i < from.Length; i++) SetValue(parms.props[i].Key, from[i] + (to[i] - from[i]) * e);

			if (parms.onUpdate != null) parms.onUpdate();
			if (parms.onUpdateWParms != null) parms.onUpdateWParms(new TweenEvent { parms = parms.onUpdateParms });
			if (t < 1f) return false;
			if (parms.onComplete != null) parms.onComplete();
			if (parms.onCompleteWParms != null) parms.onCompleteWParms(new TweenEvent { parms = parms.onCompleteParms });
			return true;
		}
	}

	/// 第一次 To 时建一个跨场景保留的 "HOTween" 物体，由它每帧推进所有补间（Time.deltaTime）。
	public class HOTween : MonoBehaviour
	{
		static HOTween driver;
		static readonly List<Tweener> tweens = new List<Tweener>();

		public static Tweener To (object p_target, float p_duration, TweenParms p_parms)
		{
			if (driver == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				driver = go.AddComponent<HOTween>();
			}
			Tweener tw = new Tweener(p_target, p_duration, p_parms);
			tweens.Add(tw);
			return tw;
		}

		protected void Update ()
		{
			foreach (Tweener tw in tweens.ToArray())
			{
				if (tw.isDead || tw.Step(Time.deltaTime)) tweens.Remove(tw);
			}
		}
	}
}
