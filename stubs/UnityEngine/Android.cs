// Stand-in for Unity's Android bridge to the game's activity (ads and the leaderboard): each
// Call on an object that a class hands out is recorded, method and arguments, in calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		public static readonly List<string> calls = new List<string> ();
		protected readonly string className;

		public AndroidJavaObject (string className) {
			this.className = className;
		}

		public void Call (string methodName, params object[] args) {
			calls.Add (methodName + "(" + string.Join (", ", args) + ")");
		}

		public void Dispose () {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject {
			return (T)new AndroidJavaObject (className + "." + fieldName);
		}
	}
}
