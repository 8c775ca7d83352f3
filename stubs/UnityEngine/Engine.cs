// A plain stand-in for the Unity engine: the frame loop, plain physics, input, time and the host's hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// What the host calls: one frame at a time, its scenes and its page.
	public static class Engine
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> pending = new List<(Object, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static Action<int> BuildScene;
		public static Action<string, object[]> Page;

		// Takes an object and its children out of the scene, to be copied by Instantiate.
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (var t in prefab.transform.Tree())
				live.Remove(t.gameObject);
			return prefab;
		}

		public static void Step()
		{
			Time.frameCount++;
			// Each frame advances time by exactly fixedDeltaTime and runs FixedUpdate once. In
			// Unity, frame time varies and FixedUpdate may run zero or several times a frame.
			Time.time = Time.frameCount * Time.fixedDeltaTime;
			Send("FixedUpdate");
			Physics();
			Send("Update");
			foreach (var r in routines.ToList())
				if (Time.time >= r.at)
				{
					routines.Remove(r);
					Resume(r.owner, r.routine);
				}
			Send("LateUpdate");
			var due = pending.Where(p => p.at <= Time.time).ToList();
			pending.RemoveAll(p => p.at <= Time.time);
			foreach (var p in due)
				Kill(p.obj);
		}

		static void Send(string message)
		{
			foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!script.started)
				{
					script.started = true;
					script.Call("Start");
				}
				script.Call(message);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.dead && routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		// Bodies move by their velocity; a body at rest rides along with its parent. Joints are not simulated.
		static void Physics()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (body.useGravity)
					body.velocity += new Vector3(0, -9.81f, 0) * dt;
				body.velocity *= Math.Max(0, 1 - body.drag * dt);
				if (body.velocity.magnitude > 0)
					body.transform.position += body.velocity * dt;
			}
			var colliders = Object.FindObjectsOfType<SphereCollider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					// A pair needs only one trigger sphere here, where Unity also needs a
					// Rigidbody on one side. No shape other than a sphere is ever tested.
					if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add((a, b));
				}
			var entered = now.Where(p => !touching.Contains(p)).ToList();
			var left = touching.Where(p => !now.Contains(p) && !p.Item1.dead && !p.Item2.dead).ToList();
			touching = now;
			foreach (var (a, b) in entered)
				Touch("OnTriggerEnter", a, b);
			foreach (var (a, b) in left)
				Touch("OnTriggerExit", a, b);
		}

		static void Touch(string message, Collider a, Collider b)
		{
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}

		internal static void Kill(Object obj)
		{
			if (obj is Component component)
			{
				component.dead = true;
				component.gameObject.components.Remove(component);
				return;
			}
			var root = ((GameObject)obj).transform;
			root.parent?.children.Remove(root);
			foreach (var t in root.Tree().ToList())
			{
				live.Remove(t.gameObject);
				t.gameObject.dead = t.dead = true;
				t.gameObject.components.ForEach(c => c.dead = true);
			}
		}

		internal static void Clear()
		{
			foreach (var g in live.ToList())
				Kill(g);
			touching.Clear();
		}
	}

	public static class Time
	{
		public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public enum KeyCode { A, D, M, R, S, W }

	// The host sets the held keys and the mouse for each frame.
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		public static Vector3 mousePosition;

		public static void Set(ICollection<string> keys, bool goDown)
		{
			held = new HashSet<string>(keys);
			down = goDown ? held : new HashSet<string>();
		}

		public static bool GetKey(KeyCode key) => held.Contains(key.ToString().ToLower());
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Engine.Clear();
			loadedLevel = index;
			Engine.BuildScene(index);
		}

		public static void ExternalCall(string functionName, params object[] args) => Engine.Page(functionName, args);
		public static void ExternalEval(string script) => Engine.Page("eval", new object[] { script });
	}

	public static class Debug
	{
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum RigidbodyConstraints { None }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;

		// Pushes away from the point, less with distance, none beyond the radius; the point is lowered by upwardsModifier.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			if (away.magnitude <= explosionRadius)
				AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Joint : Component { }

	public class AudioSource : Component
	{
		public float pitch = 1;
		/// <summary>
		/// Play does nothing here; in Unity it plays the source's clip.
		/// </summary>
		public void Play() { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Light : Component
	{
		public float range;
	}

	// Looks straight down on a screen of 800 x 600 pixels, 20 pixels a unit, its centre under the camera.
	public class Camera : Component
	{
		/// <summary>
		/// This gives the first Camera found, whatever its tag. Unity takes the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

		public Ray ScreenPointToRay(Vector3 pos) =>
			new Ray(transform.position + new Vector3((pos.x - 400) / 20, 0, (pos.y - 300) / 20), Vector3.down);
	}
}
