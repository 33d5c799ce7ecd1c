// Stand-in for the Unity engine: only the members that the plug-in calls, plain, so that it runs under .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// a copy of the object with its components and its named children
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Does nothing here; in Unity it keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component
	{
		private static List<IEnumerator> waiting = new List<IEnumerator> ();

		public void StartCoroutine (IEnumerator routine)
		{
			// The routine runs to its first yield at once, and its wait holds only until
			// RunCoroutines is called.
			if (routine.MoveNext ())
				waiting.Add (routine);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			waiting.Remove (routine);
		}

		// the engine's side: the waiting coroutines go on past their yield
		public static void RunCoroutines ()
		{
			foreach (IEnumerator routine in waiting.ToArray ()) {
				if (!routine.MoveNext ())
					waiting.Remove (routine);
			}
		}
	}

	public class GameObject : Object
	{
		private static List<GameObject> all = new List<GameObject> ();
		private List<Component> components = new List<Component> ();
		public string name;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject ()
		{
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public static GameObject Find (string name)
		{
			// Finds inactive objects too; Unity's GameObject.Find returns only active ones.
			return all.Find (o => o.name == name);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			Attach (component);
			Call (component, "Awake", null);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.Find (c => c is T) as T;
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// A missing receiver is silently skipped here, where Unity's default logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in components.ToArray ())
				Call (component, methodName, value);
		}

		internal GameObject Copy ()
		{
			GameObject copy = new GameObject { name = name, activeSelf = activeSelf };
			foreach (Component component in components) {
				if (!(component is Transform))
					copy.Attach (component.Clone ());
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy ().transform.parent = copy.transform;
			return copy;
		}

		private void Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
		}

		private static void Call (Component component, string methodName, object value)
		{
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (component, method.GetParameters ().Length == 0 ? null : new [] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		private Transform mParent;

		public string name {
			get { return gameObject.name; }
		}

		public Transform parent {
			get { return mParent; }
			// The child is not removed from its old parent's list, and null throws here; in Unity
			// reparenting moves the child and null unparents it.
			set {
				mParent = value;
				value.children.Add (this);
			}
		}

		public Transform FindChild (string name)
		{
			return children.Find (t => t.name == name);
		}
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public static readonly Vector3 one = new Vector3 { x = 1, y = 1, z = 1 };
		public float x, y, z;

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory for the process only; Unity's PlayerPrefs persists between runs.
		/// </summary>
		private static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Get (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static string GetString (string key, string defaultValue)
		{
			return Get (key, defaultValue);
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
		}

		private static T Get<T> (string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public static class Input
	{
		// set by the engine's side
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public static class Random
	{
		private static System.Random random = new System.Random ();

		// max excluded, as Unity's int Range
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are ignored; Unity suspends the coroutine for that scaled time.
		/// </summary>
		public WaitForSeconds (float seconds)
		{
		}
	}

	public class AndroidJavaObject
	{
	}

	// calls the C# class of the Java class's full name (stubs/AndroidSdk.cs) by reflection
	public class AndroidJavaClass : AndroidJavaObject
	{
		private Type type;

		public AndroidJavaClass (string className)
		{
			type = Type.GetType (className);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			CallStatic<object> (methodName, args);
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			return (T)type.GetMethod (methodName, Array.ConvertAll (args, a => a.GetType ())).Invoke (null, args);
		}

		public T GetStatic<T> (string fieldName)
		{
			return (T)type.GetField (fieldName).GetValue (null);
		}

		public void Dispose ()
		{
		}
	}
}
