// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain scene of objects and components with Unity's messages,
// run frame by frame by Engine.Frame. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;
		internal float destroyAt = -1f;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject;
			// Only a GameObject can be copied in this stub; Unity's Instantiate also copies a
			// Component, together with its GameObject.
			if (go == null)
				throw new ArgumentException ("Instantiate takes a GameObject");
			GameObject copy = go.Copy (null);
			copy.name = go.name + "(Clone)";
			copy.Activate ();
			return copy;
		}

		public static void Destroy (Object obj) {
			Destroy (obj, 0f);
		}

		public static void Destroy (Object obj, float t) {
			if (obj == null)
				return;
			obj.destroyAt = Time.time + t;
			if (!Engine.pendingDestroys.Contains (obj))
				Engine.pendingDestroys.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject;
			if (target is Component)
				go = ((Component)target).gameObject;
			// The stub marks the root of the hierarchy; Unity's DontDestroyOnLoad only works on
			// root GameObjects and warns when given a child.
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.keepOnLoad = true;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool keepOnLoad;
		internal bool inScene;
		bool isActive = true;
		Transform ownTransform;

		public string tag = "Untagged";

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			ownTransform = new Transform ();
			ownTransform.gameObject = this;
			components.Add (ownTransform);
			this.inScene = inScene;
			if (inScene)
				scene.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public bool activeSelf {
			get { return isActive; }
		}

		internal bool activeInHierarchy {
			get {
				for (Transform t = ownTransform; t != null; t = t.parent)
					if (!t.gameObject.isActive)
						return false;
				return inScene;
			}
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive (value); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody> (); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public void SetActive (bool value) {
			if (value == isActive)
				return;
			bool wasActive = activeInHierarchy;
			isActive = value;
			// Deactivating stops coroutines but sends no OnDisable here, while Unity sends
			// OnDisable to each enabled behaviour that leaves the active hierarchy.
			if (!wasActive && activeInHierarchy)
				Activate ();
			else if (wasActive && !activeInHierarchy)
				foreach (MonoBehaviour b in Behaviours ())
					Engine.StopRoutines (b, null);
		}

		// Awake and OnEnable for each behaviour of this hierarchy that has become active.
		internal void Activate () {
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.gameObject.activeInHierarchy || b.destroyed)
					continue;
				if (!b.awake) {
					b.awake = true;
					Engine.Message (b, "Awake", null);
				}
				if (b.enabled)
					Engine.Message (b, "OnEnable", null);
			}
		}

		internal List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (Component c in components)
				if (c is MonoBehaviour)
					found.Add ((MonoBehaviour)c);
			foreach (Transform child in ownTransform.children)
				found.AddRange (child.gameObject.Behaviours ());
			return found;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null && activeInHierarchy) {
				b.awake = true;
				Engine.Message (b, "Awake", null);
				if (b.enabled && !b.destroyed)
					Engine.Message (b, "OnEnable", null);
			}
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T> () {
			if (activeInHierarchy) {
				T own = GetComponent<T> ();
				if (own != null)
					return own;
			}
			foreach (Transform child in ownTransform.children) {
				T found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage (string methodName) {
			SendMessage (methodName, null);
		}

		public void SendMessage (string methodName, object value) {
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Message ((MonoBehaviour)c, methodName, value);
		}

		public static GameObject Find (string name) {
			string[] path = name.TrimStart ('/').Split (new char[] { '/' }, 2);
			foreach (GameObject go in scene.ToArray ()) {
				if (go.name != path[0])
					continue;
				Transform found = path.Length == 1 ? go.transform : go.transform.Find (path[1]);
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> found = new List<GameObject> ();
			// An unknown tag gives an empty array in this stub, unlike Unity, which throws for a
			// tag that is not defined.
			foreach (GameObject go in scene)
				if (go.tag == tag && go.activeInHierarchy)
					found.Add (go);
			return found.ToArray ();
		}

		// A copy of this hierarchy, out of the scene until it is added; fields are copied as they are.
		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name, true);
			copy.tag = tag;
			copy.isActive = isActive;
			copy.transform.localPosition = ownTransform.localPosition;
			copy.transform.eulerAngles = ownTransform.eulerAngles;
			if (parent != null) {
				copy.ownTransform.parentTransform = parent;
				parent.children.Add (copy.ownTransform);
			}
			foreach (Component c in components) {
				if (c is Transform)
					continue;
				Component clone = c.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in ownTransform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		internal void RemoveFromScene () {
			destroyed = true;
			inScene = false;
			scene.Remove (this);
			foreach (Component c in components) {
				c.destroyed = true;
				if (c is MonoBehaviour)
					Engine.StopRoutines ((MonoBehaviour)c, null);
			}
			foreach (Transform child in ownTransform.children.ToArray ())
				child.gameObject.RemoveFromScene ();
		}
	}

	public class Component : Object {
		GameObject owner;

		public GameObject gameObject {
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Rigidbody rigidbody {
			get { return owner.rigidbody; }
		}

		public AudioSource audio {
			get { return owner.audio; }
		}

		public T GetComponent<T> () {
			return owner.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return owner.GetComponentInChildren<T> ();
		}

		public void SendMessage (string methodName) {
			owner.SendMessage (methodName, null);
		}

		public void SendMessage (string methodName, object value) {
			owner.SendMessage (methodName, value);
		}

		internal virtual Component Clone () {
			Component clone = (Component)MemberwiseClone ();
			clone.destroyed = false;
			return clone;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled)
					return;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				// Disabling a behaviour sends nothing in this stub, while Unity sends OnDisable
				// when an active behaviour is disabled.
				if (value && b != null && gameObject.activeInHierarchy) {
					if (!b.awake) {
						b.awake = true;
						Engine.Message (b, "Awake", null);
					}
					Engine.Message (b, "OnEnable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake;
		internal bool started;

		public Coroutine StartCoroutine (string methodName) {
			object routine = Engine.Invoke (this, methodName, null);
			return Engine.StartRoutine (this, methodName, routine as IEnumerator);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Engine.StartRoutine (this, null, routine);
		}

		public void StopCoroutine (string methodName) {
			Engine.StopRoutines (this, methodName);
		}

		internal override Component Clone () {
			MonoBehaviour clone = (MonoBehaviour)base.Clone ();
			clone.awake = false;
			clone.started = false;
			return clone;
		}
	}

	public class Coroutine {
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		internal float resumeAt;
		internal int resumeFrame;
		internal Coroutine waitingFor;
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
