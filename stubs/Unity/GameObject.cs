// Stand-in for the Unity engine (UnityEngine): GameObject, its components, active state and lookup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool selfActive = true;

		internal bool keepOnLoad;

		// A prefab held by Resources or a scene template: never awakened, updated or found.
		internal bool isAsset;

		public string tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.Register(this);
			// Every new object gets a RectTransform in this stub, unlike Unity, which gives a new
			// GameObject a plain Transform.
			AddComponent<RectTransform>();
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		public bool activeSelf => selfActive;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.selfActive)
					{
						return false;
					}
				}
				return !destroyed;
			}
		}

		public Scene scene => SceneManagement.SceneManager.GetActiveScene();

		public void SetActive(bool value) => EngineHost.SetActive(this, value);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) => EngineHost.AddComponent(this, type);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);

		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children.ToArray())
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

		public T[] GetComponentsInParent<T>()
		{
			List<T> found = new List<T>();
			// Inactive ancestors are searched too in this stub, unlike Unity, whose
			// GetComponentsInParent without arguments skips components on inactive objects.
			for (Transform t = transform; t != null; t = t.parent)
			{
				found.AddRange(t.gameObject.GetComponents<T>());
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
			{
				received |= EngineHost.SendTo(mb, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null);

		public void BroadcastMessage(string methodName, object value)
		{
			// No error is logged when nothing receives the message, unlike Unity, whose
			// BroadcastMessage defaults to RequireReceiver and logs one.
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
			{
				EngineHost.SendTo(mb, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.activeInHierarchy && (go.name == name || (name.Contains("/") && go.transform.Path().EndsWith(name.TrimStart('/')))))
				{
					return go;
				}
			}
			return null;
		}

	}

	public struct Scene
	{
		public string name;
	}
}
