// Stand-in for the UnityEngine scripting API: only the members that the game's scripts call, and
// what the start (example/) needs to build a scene. There is no renderer, sound device or phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// A copy of a GameObject and its components, named "NAME(Clone)", at that place.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in source.components.Skip(1))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.awoken = behaviour.enabledState = behaviour.started = false;
				}
				copy.components.Add(clone);
			}
			copy.SetActive(source.activeSelf);
			Engine.Refresh();
			return copy;
		}

		/// <summary>
		/// Unity destroys at the end of the frame and destroys components too; here a GameObject is
		/// deactivated and dropped at once, and any other Object is ignored.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.SetActive(false);
				Engine.objects.Remove(go);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool enabledState;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf != value)
			{
				activeSelf = value;
				Engine.Refresh();
			}
		}

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Refresh();
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>
		/// Calls the method on every component that has it, as a button's click does.
		/// </summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (var component in components.ToArray())
			{
				received |= Engine.Send(component, methodName);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Unity's Find also takes a path with '/' separators; here only the exact name of an
		/// object active in the hierarchy matches.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
	}

	/// <summary>
	/// Positions are world positions; there is no rotation or scale to apply.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get; private set; }

		public void Translate(float x, float y, float z)
		{
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}

		public void SetParent(Transform parent)
		{
			this.parent = parent;
			Engine.Refresh();
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return new Vector3(point.x - position.x, point.y - position.y, point.z - position.z);
		}
	}

	/// <summary>
	/// An orthographic camera of half-height 5 at its transform's position.
	/// </summary>
	public class Camera : Component
	{
		const float halfHeight = 5;

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfWidth = halfHeight * Screen.width / Screen.height;
			var centre = transform.position;
			return new Vector3(centre.x + (position.x * 2 - 1) * halfWidth, centre.y + (position.y * 2 - 1) * halfHeight, centre.z + position.z);
		}
	}

	/// <summary>
	/// There is no sound device: playing and stopping make no sound.
	/// </summary>
	public class AudioSource : Component
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		/// <summary>
		/// Only stores the value; unlike Unity's Animator, no animation state changes.
		/// </summary>
		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }

		public static float smoothDeltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the real screen size.
		/// </summary>
		public static int width => 1280;

		public static int height => 720;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>
		/// The fingers on the screen this frame; the start sets them for a tap.
		/// </summary>
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Desktop";
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// There is no browser: the address is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		public static int Range(int min, int max) => source.Next(min, max);

		/// <summary>
		/// NextDouble stays below 1, so max is never returned, while Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(fieldName + "=" + value);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			fields.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes)");
		}

		public override string ToString() => string.Join(", ", fields);
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
