// Stand-in for the Unity engine (not Unity itself): objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>The first component of type T on an active object of the scene.</summary>
		public static T FindObjectOfType<T>() where T : class =>
			Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

		/// <summary>Copies the object with its components and children into the scene.</summary>
		public static GameObject Instantiate(GameObject original) => original.Copy(null);

		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>A RectTransform among the types makes it a UI object; the other types are added.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
			{
				AddComponent(type);
			}
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here, while Unity's SetActive also runs OnEnable or OnDisable on
		/// the object's scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			// No Awake or OnEnable runs in this method, unlike Unity, which calls them at once on
			// an active object.
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>This object's component first, then its active children's, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy)
			{
				return null;
			}
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>Calls the method of that name, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
			{
				Engine.Call(script, methodName, value);
			}
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(parent == null ? name + "(Clone)" : name, transform.GetType()) { tag = tag, layer = layer, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				copy.components.Add(component.CopyTo(copy));
			}
			foreach (Transform child in transform.children.ToList())
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

		internal virtual Component CopyTo(GameObject owner)
		{
			// This shallow copy leaves fields pointing at the original's objects, whereas Unity's
			// Instantiate remaps references inside the copied hierarchy to the copies.
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Transform parent
		{
			get => parentTransform;
			// Assigning a parent keeps localPosition, so the world position moves, whereas Unity's
			// parent setter keeps the world position.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>World position: the parent's position plus the local one.</summary>
		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, whose world position goes
			// through the whole parent transform.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		public void Translate(Vector3 translation) => localPosition += translation;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);

		public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CopyTo(owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	/// <summary>A coroutine that yields this resumes after that many seconds; any other yield waits a frame.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
