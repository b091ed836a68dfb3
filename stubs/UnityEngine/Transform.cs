// Stand-in for Unity's Transform and RectTransform: a plain hierarchy with local position,
// rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Quaternion _localRotation = Quaternion.identity;

		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value.Valid (); } }
		public Transform parent { get { return _parent; } set { SetParent (value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children [i]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			_parent?.children.Remove (this);
			_parent = p;
			p?.children.Add (this);
			// Unity also changes the local scale so that the world scale stays the same; this stub
			// keeps only the world position and rotation, and localScale stays as it was.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); } }
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint (localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value.Valid (); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public void Rotate (float x, float y, float z) { localRotation = _localRotation * Quaternion.Euler (x, y, z); }
		public void Rotate (Vector3 euler) { Rotate (euler.x, euler.y, euler.z); }

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public bool IsChildOf (Transform p) { return this == p || (_parent != null && _parent.IsChildOf (p)); }

		internal void CopyFrom (Transform t, bool takeOver = false)
		{
			localPosition = t.localPosition;
			localScale = t.localScale;
			_localRotation = t._localRotation;
			if (takeOver) {
				int i = t._parent == null ? 0 : t._parent.children.IndexOf (t);
				t._parent?.children.Insert (i, this);
				_parent = t._parent;
				t.SetParent (null, false);
				foreach (Transform c in t.children.ToList ())
					c.SetParent (this, false);
			}
			if (t is RectTransform a && this is RectTransform b)
				b.sizeDelta = a.sizeDelta;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100, 100);
		/// <summary>
		/// In Unity anchoredPosition3D is measured from the anchors; this stub has no anchors and
		/// just returns localPosition.
		/// </summary>
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
	}
}
