// Stand-in for the Unity engine (UnityEngine): objects, the scene hierarchy and components.
// Plain: nothing is drawn; the game's own scripts run through it for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool isDestroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isDestroyed; }

		// As in Unity, a destroyed object equals null and is false as a bool.
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if(IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o == null ? IsNull(this) : ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the bare name, whereas Unity's ToString also adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Engine.FindAll(type);
			Array array = Array.CreateInstance(type, found.Count);
			for(int i = 0; i < found.Count; i++)
				array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool _active = true;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			if(withTransform)
				Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get
			{
				if(!_active || isDestroyed)
					return false;
				Transform parent = transform.parent;
				return parent != null ? parent.gameObject.activeInHierarchy : !isPrefab;
			}
		}

		/// <summary>
		/// Turning an object off calls nothing in this stub, whereas Unity sends OnDisable to its
		/// enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			if(value == _active)
				return;
			bool was = activeInHierarchy;
			_active = value;
			if(!was && activeInHierarchy && !Engine.building)
				Engine.Wake(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach(Component c in components)
				if(c is T && !c.isDestroyed)
					return c as T;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class { return transform.GetComponentsInChildren<T>(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if(!Engine.building && activeInHierarchy)
				Engine.Wake(c);
			return c;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, Engine.NoArgument); }

		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }

		// Self first, then depth first, active objects only: the ragdoll matches bones by this order.
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list) where T : class
		{
			if(!t.gameObject.activeSelf)
				return;
			foreach(Component c in t.gameObject.components)
				if(c is T && !c.isDestroyed)
					list.Add(c as T);
			foreach(Transform child in t.children)
				Collect(child, list);
		}

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Engine components step here once a frame, after the scripts' coroutines.
		internal virtual void Tick() { }

		// Called on a fresh clone made by Instantiate, to copy state the clone must own.
		internal virtual void Cloned() { }

		internal Component CloneRaw() { return (Component)MemberwiseClone(); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>
		/// A plain world value, so a child keeps its rotation when its parent turns, unlike Unity,
		/// where children turn with the parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Only stored: no position in this stub is scaled by it, unlike Unity.
		/// </summary>
		public Vector3 localScale = Vector3.one;

		// World position is the parent's world position plus the local one.
		public Vector3 position
		{
			// Unlike Unity, the parent's rotation and scale are never applied to localPosition.
			get { return _parent != null ? _parent.position + localPosition : localPosition; }
			set { localPosition = _parent != null ? value - _parent.position : value; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if(_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if(value != null)
					value.children.Add(this);
				position = world;
			}
		}

		/// <summary>This transform, then its parent and so on up to the root.</summary>
		public IEnumerable<Transform> Ancestors()
		{
			for(Transform t = this; t != null; t = t._parent)
				yield return t;
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach(string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if(t == null)
					return null;
			}
			return t;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				bool was = _enabled;
				// Switching off sends no OnDisable in this stub, unlike Unity.
				_enabled = value;
				if(!was && value && this is MonoBehaviour && ((MonoBehaviour)this).awoken && gameObject.activeInHierarchy)
					Engine.Call(this, "OnEnable", Engine.NoArgument);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.coroutines.ForEach(c => { if(c.owner == this && c.name == methodName) c.done = true; });
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double resumeAt;
		internal int frame;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
