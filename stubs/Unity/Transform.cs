// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, a real hierarchy with local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		Vector3 localPos;

		Quaternion localRot = Quaternion.identity;

		Vector3 localScl = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || (p != null && p.IsChildOf(this)))
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			// Only position and rotation are kept, so a scaled parent changes the child's world
			// scale, unlike Unity, which also adjusts localScale to keep it.
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			EngineHost.HierarchyChanged(gameObject, wasActive);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null)
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t?.children.Find(c => c.gameObject.name == part);
			}
			return t;
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == p)
				{
					return true;
				}
			}
			return false;
		}

		internal string Path() => parentTransform == null ? gameObject.name : parentTransform.Path() + "/" + gameObject.name;

		public void SetSiblingIndex(int index)
		{
			// A transform without a parent keeps its place, unlike Unity, which reorders root
			// objects within the scene.
			if (parentTransform == null)
			{
				return;
			}
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetAsFirstSibling() => SetSiblingIndex(0);

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

		public Vector3 position
		{
			get { return TransformPoint(Vector3.zero); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRot * Vector3.Scale(localScl, p) + localPos;
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Vector3 right => rotation * Vector3.right;

		public Vector3 up => rotation * Vector3.up;

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public void Translate(Vector3 t) => localPos += localRot * t;

		public void Translate(Vector3 t, Space relativeTo)
		{
			if (relativeTo == Space.World)
			{
				position += t;
			}
			else
			{
				Translate(t);
			}
		}

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

		public void Rotate(Vector3 euler) => localRot = localRot * Quaternion.Euler(euler);

		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		public void Rotate(Vector3 euler, Space relativeTo)
		{
			if (relativeTo == Space.World)
			{
				rotation = Quaternion.Euler(euler) * rotation;
			}
			else
			{
				Rotate(euler);
			}
		}

		public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public void LookAt(Transform target) => LookAt(target.position);
	}

	public enum Space
	{
		World,
		Self
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Anchors and pivot play no part: anchoredPosition is the local position's x and y,
			// whereas Unity measures it from the anchors' reference point.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		/// <summary>
		/// The size is always sizeDelta, even with anchorMin and anchorMax apart; in Unity their
		/// span across the parent adds to it.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
	}
}
