// Stand-in for Unity's Transform: a hierarchy with positions that follow the parent and plain
// Euler angles (Unity's Z, then X, then Y order) for rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		internal Transform parentTransform;
		Vector3 local;
		Vector3 euler;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public Vector3 localPosition {
			get { return local; }
			set { local = value; }
		}

		public Vector3 position {
			// The world position is the parent's position plus the local offset, with no parent
			// rotation or scale. Unity rotates and scales the offset by the parent.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (euler.x, euler.y, euler.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 up {
			get {
				float x = euler.x * Mathf.Deg2Rad, y = euler.y * Mathf.Deg2Rad, z = euler.z * Mathf.Deg2Rad;
				return new Vector3 (-Mathf.Cos (y) * Mathf.Sin (z) + Mathf.Sin (y) * Mathf.Sin (x) * Mathf.Cos (z),
					Mathf.Cos (x) * Mathf.Cos (z),
					Mathf.Sin (y) * Mathf.Sin (z) + Mathf.Cos (y) * Mathf.Sin (x) * Mathf.Cos (z));
			}
			set { rotation = Quaternion.FromToRotation (Vector3.up, value); }
		}

		public Transform Find (string name) {
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string name) {
			return Find (name);
		}

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			float flat = Mathf.Sqrt (d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3 (Mathf.Atan2 (-d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0f);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			eulerAngles = euler + new Vector3 (xAngle, yAngle, zAngle);
		}

		internal static float Wrap (float angle) {
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}
}
