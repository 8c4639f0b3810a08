// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, WaitForSeconds and the script attributes). The scene and the frame loop that drive them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Copies a GameObject (a prefab or a scene object) with its components and children into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be copied here, and any other object fails the cast, while
			// Unity also instantiates a component together with its object.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.destroyed.Add((GameObject)obj); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		internal virtual Component Copy(GameObject owner) { Component c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Host.StartRoutine(this, routine); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.scene.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}

		/// <summary>Itself first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			// Unity returns a component only from an active object, but here this object's own
			// component is returned even while the object is inactive.
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform)
			{
				if (!child.gameObject.activeSelf) continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Calls the method on every script of this object; no receiver is an error.</summary>
		public void SendMessage(string methodName)
		{
			// Unity logs an error when no script receives the message, but here it throws, which
			// stops the caller.
			if (!Host.Send(this, methodName, null))
				throw new InvalidOperationException("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>"/Name" matches a root object only. Inactive objects are not found.</summary>
		public static GameObject Find(string name)
		{
			// Unity reads a slash inside the name as a path from parent to child. Here only a
			// leading slash is handled, and the rest must equal one object's whole name.
			bool root = name.StartsWith("/");
			if (root) name = name.Substring(1);
			foreach (GameObject go in Host.scene)
				if (go.name == name && go.activeInHierarchy && (!root || go.transform.parent == null)) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// Unity throws for a tag that is not defined, but here any tag is accepted and finding
			// none gives null.
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.scene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.components.Clear();
			foreach (Component c in components) copy.components.Add(c.Copy(copy));
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.parent = parent;
			foreach (Transform child in transform) copy.transform.children.Add(child.gameObject.Copy(copy.transform).transform);
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
		}

		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		/// <summary>Turns by Euler angles in local space.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		internal override Component Copy(GameObject owner)
		{
			return new Transform { gameObject = owner, localPosition = localPosition, localRotation = localRotation, localScale = localScale };
		}
	}
}
