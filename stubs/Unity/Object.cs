// Stand-in for the Unity engine (UnityEngine): Object, Component, Behaviour, MonoBehaviour. Lifecycle runs in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;

		readonly int instanceId = nextId++;

		internal bool destroyed;

		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		/// <summary>
		/// Uses the short type name, as in "Cube (GameObject)"; Unity shows the full name, as in
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		public override int GetHashCode() => instanceId;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public static implicit operator bool(Object o) => !IsNull(o);

		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, false, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent, false, null);

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)EngineHost.Clone(original, parent, worldPositionStays, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)EngineHost.Clone(original, null, true, Tuple.Create(position, rotation));

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent, true, Tuple.Create(position, rotation));

		public static Object Instantiate(Object original) => EngineHost.Clone(original, null, false, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, null, true, Tuple.Create(position, rotation));

		public static void Destroy(Object obj) => EngineHost.Destroy(obj, 0f);

		public static void Destroy(Object obj, float t) => EngineHost.Destroy(obj, t);

		/// <summary>
		/// For an object below the root, this stub marks its root to survive loads; Unity applies
		/// DontDestroyOnLoad only to root GameObjects and their components, and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineHost.FindObjects(type))
			{
				return o;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;

		public Transform transform => owner?.transform;

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() => owner.GetComponent<T>();

		public Component GetComponent(Type type) => owner.GetComponent(type);

		public Component GetComponent(string type) => owner.GetComponent(type);

		public T[] GetComponents<T>() => owner.GetComponents<T>();

		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

		public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

		public T[] GetComponentsInParent<T>() => owner.GetComponentsInParent<T>();

		public void SendMessage(string methodName) => owner.SendMessage(methodName);

		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);

		public void BroadcastMessage(string methodName) => owner.BroadcastMessage(methodName);

		public void BroadcastMessage(string methodName, object value) => owner.BroadcastMessage(methodName, value);
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				EngineHost.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => isEnabled && owner != null && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		internal bool started;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineHost.CallMessage(this, methodName, value == null ? new object[0] : new[] { value }) as IEnumerator;
			return routine == null ? null : EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, c => c.Routine == routine);

		public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(this, c => c == routine);

		public void StopCoroutine(string methodName) => EngineHost.StopCoroutines(this, c => c.MethodName == methodName);

		public void StopAllCoroutines() => EngineHost.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);

		public void CancelInvoke() => EngineHost.CancelInvoke(this, null);

		public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);

		public bool IsInvoking() => EngineHost.IsInvoking(this, null);

		public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName);
	}
}
