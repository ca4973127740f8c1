// Stand-in for the Unity engine: the members the game's scripts call, and a plain frame loop (Engine).
// No physics, rendering or sound device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		
		/// <summary>
		/// Only tests for null here; Unity's Object also gives false once the object has been
		/// destroyed.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
		
		// The prefabs here hold no components: the clone takes the prefab's name and scale.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform = new Transform { position = position, rotation = rotation, localScale = ((GameObject)original).transform.localScale };
			return clone;
		}
	}
	
	public class GameObject : Object
	{
		public bool active = true;
		public Transform transform = new Transform();
		private List<Component> components = new List<Component>();
		
		public GameObject(string name) { this.name = name; }
		
		public Collider collider { get { return GetComponent<Collider>(); } }
		
		public Component AddComponent(string className)
		{
			Component component = (Component)Activator.CreateInstance(typeof(GameObject).Assembly.GetTypes().First(t => t.Name == className));
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if(component is MonoBehaviour) Engine.scripts.Add((MonoBehaviour)component);
			return component;
		}
		
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		
		public void SendMessage(string methodName)
		{
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>()) Engine.Call(script, methodName);
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}
	
	public class MonoBehaviour : Component
	{
		internal bool started;
	}
	
	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}
	
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}
	
	public struct Quaternion
	{
		public float x, y, z, w;
		
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}
	
	public static class Random
	{
		private static System.Random random = new System.Random();
		
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
	
	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
	}
	
	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 and writable in this stub; in Unity it is a read-only value measured anew
		/// each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}
	
	public static class Input
	{
		public static bool GetButtonDown(string buttonName) { return Engine.buttons.Contains(buttonName); }
	}
	
	public static class Physics
	{
		/// <summary>
		/// Does nothing here; Unity makes the two colliders stop colliding with each other.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b) { }
	}
	
	public static class Application
	{
		public static void Quit() { Engine.quit = true; }
	}
	
	public class Camera : Component { }
	
	public class Collider : Component { }
	
	public class CharacterController : Collider
	{
		public Vector3 center;
		
		public void Move(Vector3 motion) { transform.position += motion; }
	}
	
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}
	
	// Plays to the console.
	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// Once Play sets it, it stays true until Stop, unlike Unity, where it goes false by itself
		/// once a clip that does not loop has finished.
		/// </summary>
		public bool isPlaying;
		
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine(name + " plays " + clip.name);
		}
		
		public void Stop() { isPlaying = false; }
	}
	
	// The engine's part: each frame, every script of an active object runs its Start once, then its Update,
	// in the order the scripts were added; one added during a frame starts in the next.
	public static class Engine
	{
		public static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static bool quit;
		
		public static void Frame()
		{
			foreach(MonoBehaviour script in scripts.ToArray()) {
				if(script.active && !script.started) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach(MonoBehaviour script in scripts.ToArray()) {
				if(script.active && script.started) Call(script, "Update");
			}
			buttons.Clear();
		}
		
		public static void Call(MonoBehaviour script, string method)
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null) m.Invoke(script, null);
		}
	}
}
