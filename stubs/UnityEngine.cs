// Stand-in for the Unity engine: only the members the game's scripts call, and the host's
// AddComponent and SendMessage. No scene, renderer or physics step.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine.UI {
}

namespace UnityEngine {
	public class Object {
		// No scene is loaded here, so nothing is destroyed.
		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject() {
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Calls the named method, private or not, on each component, as the engine does.
		public void SendMessage(string methodName) {
			foreach(Component c in components.ToArray()) {
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
			}
		}

		internal T GetComponent<T>() where T : Component {
			return components.Find(c => c is T) as T;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public enum ForceMode {
		Impulse
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z, ForceMode mode) {
			if(!isKinematic) velocity = new Vector3(velocity.x + x / mass, velocity.y + y / mass, velocity.z + z / mass);
		}
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero => default;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float realtimeSinceStartup => (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds;
	}
}
