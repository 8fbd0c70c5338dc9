// Stand-in for the Unity player loop: the host (the example or a test) calls Engine.Frame to
// run one frame, and Engine.Reset for an empty scene with empty PlayerPrefs. The game never
// calls either.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<Object> pendingDestroys = new List<Object> ();
		static readonly List<Coroutine> routines = new List<Coroutine> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static float fixedTime;

		static int frameCount;

		// Runs one frame of the given length: FixedUpdate, Update, due coroutines, OnGUI, due
		// Destroys, then a pending level load.
		public static void Frame (float seconds) {
			frameCount++;
			// No upper limit is put on the frame length here, unlike Unity, which caps deltaTime
			// at Time.maximumDeltaTime, so one long frame runs every fixed step that fits into it.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			StartNew ();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f && Time.timeScale > 0f) {
				fixedTime -= Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast ("FixedUpdate");
				Time.deltaTime = frameDelta;
			}
			Broadcast ("Update");
			foreach (Coroutine c in routines.ToArray ())
				if (!c.done && Due (c))
					Step (c);
			routines.RemoveAll (c => c.done);
			GUI.boxes.Clear ();
			GUI.offset = Vector2.zero;
			Broadcast ("OnGUI");
			foreach (Object o in pendingDestroys.ToArray ())
				if (o.destroyAt <= Time.time)
					DestroyNow (o);
			if (Application.pendingLevel != null)
				Application.FinishLoad ();
		}

		// An empty scene, empty PlayerPrefs and the clock at zero, as at a player's first start.
		public static void Reset () {
			foreach (GameObject go in GameObject.scene.ToArray ())
				if (go.transform.parent == null)
					go.RemoveFromScene ();
			routines.Clear ();
			pendingDestroys.Clear ();
			PlayerPrefs.DeleteAll ();
			Application.pendingLevel = null;
			Application.loadedLevelName = "";
			Time.time = 0f;
			Time.timeScale = 1f;
			fixedTime = 0f;
			AudioListener.volume = 1f;
			AndroidJavaObject.calls.Clear ();
		}

		static void StartNew () {
			foreach (MonoBehaviour b in Live ())
				if (!b.started) {
					b.started = true;
					Message (b, "Start", null);
				}
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject go in GameObject.scene.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed)
							live.Add ((MonoBehaviour)c);
			return live;
		}

		static void Broadcast (string message) {
			foreach (MonoBehaviour b in Live ()) {
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy)
					continue;
				if (!b.started) {
					b.started = true;
					Message (b, "Start", null);
				}
				Message (b, message, null);
			}
		}

		static MethodInfo Method (Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1 && (found == null || m.GetParameters ().Length == 1))
						found = m;
			methods[key] = found;
			return found;
		}

		internal static object Invoke (MonoBehaviour b, string name, object value) {
			MethodInfo m = Method (b.GetType (), name);
			if (m == null)
				return null;
			// An exception from a message propagates out of Engine.Frame and ends the frame there,
			// unlike Unity, which logs it and goes on with the other scripts.
			try {
				return m.Invoke (b, m.GetParameters ().Length == 1 ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				return null;
			}
		}

		// A message to one behaviour; an IEnumerator that it returns runs as a coroutine.
		internal static void Message (MonoBehaviour b, string name, object value) {
			object result = Invoke (b, name, value);
			if (result is IEnumerator)
				StartRoutine (b, name, (IEnumerator)result);
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, string name, IEnumerator routine) {
			Coroutine c = new Coroutine ();
			c.owner = owner;
			c.name = name;
			if (routine == null)
				return c;
			c.stack.Push (routine);
			routines.Add (c);
			Step (c);
			return c;
		}

		internal static void StopRoutines (MonoBehaviour owner, string name) {
			foreach (Coroutine c in routines)
				if (c.owner == (object)owner && (name == null || c.name == name))
					c.done = true;
		}

		static bool Due (Coroutine c) {
			if (c.waitingFor != null)
				return c.waitingFor.done;
			return frameCount >= c.resumeFrame && Time.time >= c.resumeAt - 1e-5f;
		}

		static void Step (Coroutine c) {
			c.waitingFor = null;
			while (!c.done) {
				IEnumerator top = c.stack.Peek ();
				if (!top.MoveNext ()) {
					c.stack.Pop ();
					if (c.stack.Count == 0)
						c.done = true;
					continue;
				}
				c.resumeFrame = frameCount + 1;
				c.resumeAt = 0f;
				object wait = top.Current;
				if (wait is WaitForSeconds)
					c.resumeAt = Time.time + ((WaitForSeconds)wait).seconds;
				else if (wait is Coroutine)
					c.waitingFor = (Coroutine)wait;
				else if (wait is IEnumerator) {
					c.stack.Push ((IEnumerator)wait);
					continue;
				}
				return;
			}
		}

		static void DestroyNow (Object o) {
			pendingDestroys.Remove (o);
			if (o is GameObject) {
				GameObject go = (GameObject)o;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				go.RemoveFromScene ();
			} else if (o is Component) {
				Component c = (Component)o;
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				if (c is MonoBehaviour)
					StopRoutines ((MonoBehaviour)c, null);
			}
		}

		internal static void UnloadScene () {
			foreach (GameObject go in GameObject.scene.ToArray ())
				if (go.transform.parent == null && !go.keepOnLoad)
					go.RemoveFromScene ();
			pendingDestroys.RemoveAll (o => o.destroyed);
		}
	}
}
