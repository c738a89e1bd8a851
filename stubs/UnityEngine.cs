// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and messages that the
// level scripts call, with Unity's meaning. Unity is the host and is not rebuilt; Host.cs does the
// host's part (scenes, frames, input).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and transform trees that live in Host's scene list; adding a component,
	/// re-parenting, enabling or activating calls Host.Refresh, which runs Awake and OnEnable.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		// False for null and for a destroyed object, as in Unity.
		public static implicit operator bool(Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj) Host.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied in this stub; Unity's Instantiate also clones a
			// component with its object, where this cast throws.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Refresh(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Host.scene.Add(this);
			foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			Attach(component);
			Host.Refresh(this);
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method on every script of this object, whatever its access.
		public void SendMessage(string methodName)
		{
			// A method no script has is silently skipped here; Unity's default options log an
			// error for a message with no receiver.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) Host.Call(script, methodName);
		}

		public static GameObject Find(string name)
		{
			return Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array here, where Unity throws.
			return Host.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		// A copy of this object, its components with their field values and its children, put in the scene.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = new List<Component>();
			copy.inScene = true;
			foreach (Component component in components)
			{
				Component c = component.Copy();
				copy.Attach(c);
				if (component == transform) copy.transform = (Transform)c;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(copy.transform);
			Host.scene.Add(copy);
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				Host.Refresh(gameObject);
			}
		}
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Host.Refresh(gameObject); }
		}

		internal override Component Copy()
		{
			Behaviour copy = (Behaviour)base.Copy();
			copy.awoken = copy.live = copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the method after delay seconds of scaled game time, never inside this call.
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Host.time + time, frame = Host.frame });
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}
}
