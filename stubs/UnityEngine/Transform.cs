// Stand-in for Unity's Transform: the hierarchy, local position and scale under parents that
// scale, and world positions from them. Rotation is kept but not applied.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// A name with '/' is matched whole against direct children, unlike Unity, which follows it
		/// as a path.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(child => child.name == name); }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			return Divide(point - position, lossyScale);
		}

		/// <summary>Moves under a new parent, keeping the world position and scale.</summary>
		public void SetParent(Transform newParent) {
			if (newParent == parentTransform) return;
			Vector3 worldPosition = position, worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			Attach(newParent);
			position = worldPosition;
			localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
			Engine.ActiveChanged(gameObject, wasActive);
		}

		internal void Attach(Transform newParent) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
