// A plain stand-in for the Unity engine: objects, components, the hierarchy and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661 // == is Unity's null check; Equals stays by reference

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.dead, bGone = b is null || b.dead;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Takes effect at the end of the frame in which the delay has passed.
		public static void Destroy(Object obj, float t = 0f) => Engine.pending.Add((obj, Time.time + t));

		// Copies a prefab with its children and components; references into the prefab point into the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, whereas Unity's Instantiate also takes a
			// component and copies its whole object.
			GameObject copy = Copy((GameObject)original, null, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in map.Values.OfType<Component>())
				foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (field.GetValue(component) is Object o && map.TryGetValue(o, out var mapped))
						field.SetValue(component, mapped);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var component in original.components)
			{
				// MemberwiseClone leaves any list or array field shared between original and copy,
				// where Unity gives the copy its own serialized arrays.
				var clone = (Component)component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.live.SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.live.Add(this);
		}

		public Transform transform { get; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the named method, private ones too, on every script of this object.
		public void SendMessage(string methodName, object value)
		{
			// A method name that no script has is silently ignored, while Unity's default
			// SendMessage logs an error when nothing receives it.
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}

		/// <summary>
		/// Only a whole name matches here; Unity's Find also accepts a path through parents such as
		/// "a/b".
		/// </summary>
		public static GameObject Find(string name) => Engine.live.FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Engine.live.FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component[] GetComponents(Type type) => gameObject.components.Where(type.IsInstanceOfType).ToArray();
		public Component[] GetComponentsInChildren(Type type) =>
			transform.Tree().SelectMany(t => t.gameObject.components).Where(type.IsInstanceOfType).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

		internal object Clone() => MemberwiseClone();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the local position and rotation, as SetParent(parent, false) does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				// Unity's parent setter keeps the world position and rotation instead.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));
	}

	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		// Runs to the first yield at once; the frame loop resumes it.
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		// Finds a message by name, as Unity does; an exception is logged and the frame goes on.
		internal void Call(string methodName, object value = null)
		{
			var key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || dead)
				return;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException.Message);
			}
		}
	}
}
