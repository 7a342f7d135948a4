// Stand-in for the engine's Android Java bridge: each object records the calls made on it (a call
// returns the object itself, as Intent's setters do); a static field reads as its class and name.
// The activity's startActivity prints the intent it got. Dispose has nothing to release here.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		protected string className;
		public List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = args.Length > 0 ? className + "(" + string.Join(", ", args) + ")" : className;
		}

		public void Dispose() { }

		public T Call<T>(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args) {
			Call<AndroidJavaObject>(methodName, args);
			if(methodName == "startActivity") Console.WriteLine("Android: startActivity " + args[0]);
		}

		public override string ToString() {
			return (className + " " + string.Join(" ", calls)).TrimEnd();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) {
			if(typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return new AndroidJavaObject(className).Call<T>(methodName, args);
		}
	}
}
