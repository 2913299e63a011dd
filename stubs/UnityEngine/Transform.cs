// Stand-in for the engine's Transform and RectTransform: a hierarchy of local positions, rotations
// and scales, with world values worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps local values and works out world ones through the parent chain. SetParent with
	/// worldPositionStays keeps world position and rotation but not scale, unlike Unity, which also
	/// adjusts localScale. FindChild matches only a direct child's exact name, where Unity also
	/// takes a path.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint (Vector3 p) {
			p = localRotation * Vector3.Scale (localScale, p) + localPosition;
			return parentTransform == null ? p : parentTransform.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			if (parentTransform != null) p = parentTransform.InverseTransformPoint (p);
			p = Quaternion.Inverse (localRotation) * (p - localPosition);
			return new Vector3 (Unscale (p.x, localScale.x), Unscale (p.y, localScale.y), Unscale (p.z, localScale.z));
		}

		static float Unscale (float v, float s) { return s == 0f ? 0f : v / s; }

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse (rotation) * direction; }

		public void Translate (float x, float y, float z) { position += rotation * new Vector3 (x, y, z); }

		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }

		public Transform FindChild (string n) { return children.Find (c => c.name == n); }
	}

	public class RectTransform : Transform {}
}
