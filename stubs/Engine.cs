// Stand-in for the Unity engine, which is not rebuilt here: objects, components, the messages sent to
// scripts by name, time, input and the application, and Host, which runs frames as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		public static void Destroy(Object obj, float t = 0) { Host.Later(t, null, () => Host.Kill(obj)); }

		/// <summary>
		/// This stub accepts only a GameObject and fails with a cast error on a component, whereas
		/// Unity also accepts a component and keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keep = true; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public bool useGUILayout = true;
		internal bool started;

		internal void Send(string method, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, args);
		}

		public void Invoke(string method, float delay) { Host.Later(delay, this, () => Send(method)); }

		public void CancelInvoke() { Host.timed.RemoveAll(t => t.owner == this); }
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name); }

		/// <summary>
		/// In this stub a message that no component handles is ignored, whereas Unity by default
		/// logs an error when a message finds no receiver.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Send(method, value);
		}
	}

	public class Transform : Component
	{
		Transform p;
		Vector3 local;

		public Vector3 position
		{
			get { return p == null ? local : p.position + local; }
			set { local = p == null ? value : value - p.position; }
		}

		public Transform parent { set { Vector3 world = position; p = value; position = world; } }
	}

	public class Camera : Component
	{
		public static Camera main;

		/// <summary>
		/// Every new camera becomes main in this stub, whereas Unity's Camera.main is the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public Camera() { main = this; }

		// A plain perspective camera looking along +z: half the screen height spans half the depth.
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 d = point - transform.position;
			return new Vector3(Screen.width / 2 + d.x * Screen.height / d.z, Screen.height / 2 + d.y * Screen.height / d.z, d.z);
		}
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class Time { public static float timeScale = 1, time, deltaTime, unscaledDeltaTime, realtimeSinceStartup; }

	public enum KeyCode { Escape = 27, Mouse0 = 323, Mouse1, Mouse2 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return Host.keys.Contains(KeyCode.Mouse0 + button); }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool lockCursor, showCursor = true;
	}

	public class AudioListener { public static float volume = 1; }

	public static class Application
	{
		public static string loadedLevelName;
		public static void Quit() { Host.quit = true; }
		public static void LoadLevel(string name) { Host.level = name; }
	}

	// The host's part: a scene builder for LoadLevel, input for the next frame, frames, and what they drew.
	public static class Host
	{
		public static Action<string> BuildScene;
		public static List<string> drawn = new List<string>();
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(float due, MonoBehaviour owner, Action call)> timed = new List<(float, MonoBehaviour, Action)>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string click, level;
		internal static int dragged = -1, slider;
		internal static float dragValue;

		public static void Press(KeyCode key) { keys.Add(key); }
		public static void Click(string text) { click = text; }
		public static void Drag(int number, float value) { dragged = number; dragValue = value; }

		public static void Frame(float seconds)
		{
			if (level != null)
			{
				objects.Where(o => !o.keep).ToList().ForEach(Kill);
				Application.loadedLevelName = level;
				level = null;
				BuildScene(Application.loadedLevelName);
			}
			Time.unscaledDeltaTime = seconds;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b && !b.started)
				{
					b.started = true;
					b.Send("Start");
				}
				if (b)
					b.Send("Update");
			}
			foreach (var t in timed.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
				if (timed.Remove(t) && (t.owner == null || t.owner))
					t.call();
			drawn.Clear();
			slider = 0;
			foreach (MonoBehaviour b in Behaviours())
				if (b)
					b.Send("OnGUI");
			keys.Clear();
			click = null;
			dragged = -1;
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

		internal static void Later(float delay, MonoBehaviour owner, Action call) { timed.Add((Time.time + delay, owner, call)); }

		internal static void Kill(Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.components.ToList().ForEach(Kill);
				objects.Remove(go);
			}
			else
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				(c as MonoBehaviour)?.Send("OnDestroy");
			}
			obj.destroyed = true;
		}
	}
}
