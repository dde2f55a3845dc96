// Stand-in for Unity's Transform: a parent chain of positions and scales. World position is the
// parent's position plus the parent's world scale times the local position; rotation is kept but
// not applied to children.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParentKeepLocal (value);
				position = world;
			}
		}

		internal void SetParentKeepLocal (Transform value)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add (this);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get {
				if (parentTransform == null) {
					return localPosition;
				}
				return parentTransform.position + Vector3.Scale (parentTransform.lossyScale, localPosition);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 offset = value - parentTransform.position;
				Vector3 scale = parentTransform.lossyScale;
				localPosition = new Vector3 (Divide (offset.x, scale.x), Divide (offset.y, scale.y), Divide (offset.z, scale.z));
			}
		}

		static float Divide (float offset, float scale)
		{
			return scale == 0 ? 0 : offset / scale;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Translate (Vector3 translation)
		{
			// Moves along the world axes whatever the rotation, whereas Unity's one-argument
			// Translate moves along the object's own axes.
			position += translation;
		}
	}
}
