// Stand-in for the Unity engine's own loop: the scene's objects, the messages it sends to the
// scripts (Awake, OnEnable, OnDisable, Start, Update) and the coroutines it resumes. It is not
// Unity; the start (example/) builds the scene, loads it and steps its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loaded;
		static double clock;
		static int frame;

		/// <summary>
		/// The scene's objects, shown or hidden, in scene order.
		/// </summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
			public bool endOfFrame;
			public bool done;
		}

		/// <summary>
		/// Drops the scene and its coroutines, so that a new one can be built.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			loaded = false;
			clock = 0;
			frame = 0;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			AudioListener.volume = 1;
		}

		/// <summary>
		/// As on scene load: every active object's components get Awake and OnEnable.
		/// </summary>
		public static void Load()
		{
			loaded = true;
			Refresh();
		}

		/// <summary>
		/// One frame: Start for the components that have not started, Update for all, then the
		/// coroutines that are due, and last those waiting for the end of the frame.
		/// </summary>
		public static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.smoothDeltaTime = Time.deltaTime;
			clock += Time.deltaTime;
			frame++;
			ForEachEnabled(b =>
			{
				if (!b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			});
			ForEachEnabled(b =>
			{
				if (b.started)
				{
					Send(b, "Update");
				}
			});
			Resume(r => !r.endOfFrame && frame > r.frame && clock >= r.until);
			Resume(r => r.endOfFrame);
		}

		static void ForEachEnabled(Action<MonoBehaviour> action)
		{
			for (int i = 0; i < objects.Count; i++)
			{
				foreach (var b in objects[i].components.OfType<MonoBehaviour>().ToArray())
				{
					if (b.enabledState)
					{
						action(b);
					}
				}
			}
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable to every component whose object changed between
		/// shown and hidden. Deactivation stops the component's coroutines, as in Unity.
		/// </summary>
		internal static void Refresh()
		{
			if (!loaded)
			{
				return;
			}
			for (int i = 0; i < objects.Count; i++)
			{
				var go = objects[i];
				foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
				{
					bool on = go.activeInHierarchy;
					if (b.enabledState == on)
					{
						continue;
					}
					b.enabledState = on;
					if (on && !b.awoken)
					{
						b.awoken = true;
						Send(b, "Awake");
					}
					if (!on)
					{
						foreach (var routine in routines.Where(r => r.owner == b))
						{
							routine.done = true;
						}
						routines.RemoveAll(r => r.done);
					}
					Send(b, on ? "OnEnable" : "OnDisable");
				}
			}
		}

		/// <summary>
		/// Calls the named method with no arguments, public or not, as Unity sends its messages.
		/// </summary>
		internal static bool Send(Component target, string method)
		{
			var key = (target.GetType(), method);
			if (!methods.TryGetValue(key, out var info))
			{
				for (var type = target.GetType(); info == null && type != null; type = type.BaseType)
				{
					info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = info;
			}
			if (info == null)
			{
				return false;
			}
			info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		static void Resume(Func<Routine, bool> due)
		{
			foreach (var routine in routines.ToArray())
			{
				if (!routine.done && due(routine))
				{
					Advance(routine);
				}
			}
		}

		static void Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routine.done = true;
				routines.Remove(routine);
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.until = clock + (wait == null ? 0 : wait.seconds);
			routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
		}
	}
}
