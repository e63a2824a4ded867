// A plain stand-in of the Unity engine: objects, components and the transform hierarchy, as state
// only. Engine.cs runs them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }

		/// <summary>
		/// The object goes at the end of the frame, or once the delay has passed in game time.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { Engine.Remove(obj); }
		public static void DontDestroyOnLoad(Object obj) { Engine.Root(obj).kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool inScene, destroyed, kept;
		bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			inScene = true;
			Engine.objects.Add(this);
		}

		internal GameObject(string name, bool active) { this.name = name; this.active = active; }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value)
				Engine.AwakeAll(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform, as in Unity.
				t.localPosition = transform.localPosition;
				t.SetParent(transform.parent, false);
				foreach (Transform child in transform.children.ToArray())
					child.SetParent(t, false);
				transform.SetParent(null, false);
				components.Remove(transform);
				transform = t;
			}
			Attach(c);
			Engine.AwakeAll(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// The first active object of the running scene with that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Invokes run on game time, so none is due while Time.timeScale is 0.
		/// </summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, 0f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(c => c.target == this); }
	}

	/// <summary>
	/// Positions only: world position is the parent's position plus localPosition.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentT;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentT != null)
				parentT.children.Remove(this);
			parentT = p;
			if (p != null)
				p.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.gameObject.name == name);
		}
	}

	public class RectTransform : Transform
	{
	}
}
