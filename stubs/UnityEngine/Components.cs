// Stand-in for Unity's built-in components and assets. They hold their fields only: nothing
// moves, sounds or renders by itself; the host sets velocities and sends trigger and collision
// messages.
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public float mass = 1f;
		public bool isKinematic;
		public Vector3 centerOfMass;
	}

	public class Collider : Component {
		public bool enabled = true;

		// The rigidbody on this object or the nearest one above it.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody> () != null)
						return t.GetComponent<Rigidbody> ();
				return null;
			}
		}
	}

	public class BoxCollider : Collider {
	}

	public class MeshCollider : Collider {
	}

	public class WheelCollider : Collider {
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public float radius = 0.5f;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public class ParticleSystem : Component {
		public Color startColor = Color.white;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float pitch = 1f;
		public float volume = 1f;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void PlayOneShot (AudioClip clip) {
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		// The first active camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera"))
					if (go.GetComponent<Camera> () != null && go.GetComponent<Camera> ().enabled)
						return go.GetComponent<Camera> ();
				return null;
			}
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
		}
	}

	public class Sprite : Object {
	}

	public class GUIStyle {
	}

	// Immediate-mode GUI: the boxes drawn this frame are kept in screen coordinates for the host
	// to read.
	public static class GUI {
		public static readonly List<Rect> boxes = new List<Rect> ();
		internal static Vector2 offset;
		static readonly Stack<Vector2> groups = new Stack<Vector2> ();
		public static Color color = Color.white;
		public static int depth;

		public static void BeginGroup (Rect position, GUIStyle style) {
			groups.Push (offset);
			offset = new Vector2 (offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup () {
			offset = groups.Count > 0 ? groups.Pop () : Vector2.zero;
		}

		public static void Box (Rect position, string text, GUIStyle style) {
			boxes.Add (new Rect (position.x + offset.x, position.y + offset.y, position.width, position.height));
		}

		public static void DrawTexture (Rect position, Texture image) {
		}
	}
}
