// A plain stand-in for the Unity engine (not Unity): the members that src/ and the example call,
// and a frame loop of its own, Engine.Frame, that the host calls.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * MathF.PI / 360, s = MathF.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}
		// Unity's order: about Z, then X, then Y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public class Object
	{
		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Copies start active whatever the original's state, and children are not copied. In
			// Unity, a clone of an inactive object is inactive and its hierarchy comes along.
			GameObject copy = new GameObject(original.name + "(Clone)");
			foreach (Component c in original.components.Skip(1))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				// Unity points a prefab's references to itself at the copy.
				foreach (FieldInfo f in c.GetType().GetFields())
					if (f.GetValue(c) == original)
						f.SetValue(clone, copy);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new();
		public GameObject gameObject => this;
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// This only sets the flag, whereas Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// A sphere around its object's position.
	public class Collider : Component
	{
		public float radius = 1;
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			// Every yielded value is cast to WaitForSeconds, so yield return null throws here,
			// where Unity would wait one frame.
			if (routine.MoveNext())
				Engine.routines.Add((this, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class HideInInspectorAttribute : Attribute { }

	public enum KeyCode { Space, I, P }

	// The host sets the keys held in this frame, by Unity's names.
	public static class Input
	{
		public static HashSet<string> keys = new();
		internal static HashSet<string> last = new();
		/// <summary>
		/// The axis name is ignored: any axis reads 1, -1 or 0 from the right and left keys at
		/// once, without the smoothing of Unity's input manager.
		/// </summary>
		public static float GetAxis(string axis) => (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0);
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !WasHeld(key);
		public static bool GetKeyUp(KeyCode key) => !GetKey(key) && WasHeld(key);
		static bool WasHeld(KeyCode key) => last.Contains(key.ToString().ToLower());
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Random
	{
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Application
	{
		public static bool isPlaying = true;
		/// <summary>
		/// This only clears the flag that the host's loop checks, while Unity's Quit closes the
		/// player.
		/// </summary>
		public static void Quit() => isPlaying = false;
	}

	// Work posted to it runs inside Engine.Frame, as on Unity's main thread.
	class MainThread : SynchronizationContext
	{
		public ConcurrentQueue<Action> work = new();
		public override void Post(SendOrPostCallback d, object state) => work.Enqueue(() => d(state));
	}

	public static class Engine
	{
		public static List<GameObject> scene = new();
		internal static List<GameObject> destroyed = new();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float resume)> routines = new();
		static HashSet<Component> started = new();
		static HashSet<(Collider, Collider)> touching = new();
		static MainThread mainThread = new();

		public static void Frame(float deltaTime)
		{
			SynchronizationContext.SetSynchronizationContext(mainThread);
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<GameObject> playing = scene.Where(o => o.activeSelf).ToList();
			Call(playing.SelectMany(o => o.components).Where(started.Add), "Start");
			Call(playing.SelectMany(o => o.components), "Update");
			foreach (var r in routines.ToList())
				if (Time.time >= r.resume && routines.Remove(r) && scene.Contains(r.owner.gameObject))
					r.owner.StartCoroutine(r.routine);
			foreach (GameObject o in playing)
				if (o.GetComponent<Rigidbody>() is Rigidbody body)
					o.transform.position += body.velocity * deltaTime;
			List<Collider> colliders = playing.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			HashSet<(Collider, Collider)> now = new();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Any two overlapping spheres call OnTriggerEnter on both objects once, when
					// they start to touch. Unity also needs a Rigidbody on one of them and
					// isTrigger set.
					if ((a.transform.position + -b.transform.position).magnitude >= a.radius + b.radius || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					Call(a.gameObject.components, "OnTriggerEnter", b);
					Call(b.gameObject.components, "OnTriggerEnter", a);
				}
			touching = now;
			while (mainThread.work.TryDequeue(out Action work))
				work();
			foreach (GameObject o in destroyed)
				scene.Remove(o);
			destroyed.Clear();
			Input.last = new(Input.keys);
		}

		static void Call(IEnumerable<Component> components, string method, params object[] args)
		{
			foreach (Component c in components.ToList())
				c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// The host registers each scene by name with the code that builds it.
	public static class SceneManager
	{
		static Dictionary<string, Action> scenes = new();
		static Scene active;
		public static void Register(string name, Action build) => scenes[name] = build;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string name)
		{
			Engine.scene.Clear();
			Engine.destroyed.Clear();
			Engine.routines.Clear();
			active.name = name;
			// The scene is built at once, whereas Unity finishes loading at the next frame.
			scenes[name]();
		}
	}
}
