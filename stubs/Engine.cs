// Stand-in for the Unity engine's frame loop: what the engine does between frames, for the
// example and the tests to drive. Each frame: Start once for each component whose object is
// active (in the order added), Update of the active objects, then the Invokes and coroutines due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of real time a frame: 50 frames a second.</summary>
		public const float Step = 0.02f;

		/// <summary>Called with the scene's name by Application.LoadLevel, once the old scene has ended.</summary>
		public static Action<string> onLoadLevel;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(double due, MonoBehaviour owner, Action run)> timers = new List<(double, MonoBehaviour, Action)>();
		static double scaledTime;

		/// <summary>Runs the frames of that many seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
		}

		static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			scaledTime += Time.deltaTime;
			behaviours.RemoveAll(b => b.destroyed);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var t in timers.OrderBy(t => t.due).ToArray())
				if (t.due <= scaledTime + 1e-6 && timers.Remove(t) && !t.owner.destroyed) t.run();
		}

		/// <summary>Calls b's method of that name with no arguments, public or private; false when it has none.</summary>
		internal static bool Call(MonoBehaviour b, string method)
		{
			var m = b.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			m?.Invoke(b, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null);
			return m != null;
		}

		internal static void Schedule(MonoBehaviour owner, float delay, Action run)
		{
			timers.Add((scaledTime + delay, owner, run));
		}

		/// <summary>Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				Schedule(owner, routine.Current is WaitForSeconds w ? w.seconds : 0f, () => Resume(owner, routine));
		}

		/// <summary>Ends every object of the scene with its Invokes, coroutines and tweens.</summary>
		public static void Clear()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			timers.Clear();
		}
	}
}
