// Stand-in for Unity's physics and camera parts that the scripts use: Rigidbody, Collider,
// Collision and an orthographic Camera. The engine's step moves bodies and reports overlaps.
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>A force on a body of mass 1 for one physics step.</summary>
		public void AddForce(Vector3 force) { velocity += force * Engine.StepTime; }
	}

	/// <summary>A box around its object, sized by the object's UI widget, else by its scale.</summary>
	public class Collider : Behaviour {
		internal Vector3 Size() {
			var widget = GetComponent<UIWidget>();
			var scale = transform.lossyScale;
			return widget == null ? scale : new Vector3(widget.width * scale.x, widget.height * scale.y, 0);
		}

		internal bool Overlaps(Collider other) {
			Vector3 a = transform.position, b = other.transform.position, sizeA = Size(), sizeB = other.Size();
			return Mathf.Abs(a.x - b.x) * 2 < Mathf.Abs(sizeA.x) + Mathf.Abs(sizeB.x)
				&& Mathf.Abs(a.y - b.y) * 2 < Mathf.Abs(sizeA.y) + Mathf.Abs(sizeB.y);
		}
	}

	public class Collision {
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>An orthographic camera whose view is the whole screen.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 1f;

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
			var center = transform.position;
			return new Vector3(center.x + (position.x / Screen.width * 2 - 1) * halfWidth, center.y + (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
		}
	}
}
