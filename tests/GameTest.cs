using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Prime31;
using Spine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as a new start of the app would: the statics of the game and its
// stand-ins as they were when first loaded, a new data folder, and what is printed kept to read.
public class GameTest {
	static List<KeyValuePair<FieldInfo, object>> loaded = new List<KeyValuePair<FieldInfo, object>>();
	StringWriter output = new StringWriter();

	static GameTest() {
		Type[] types = typeof(BackBone).Assembly.GetTypes();
		foreach(Type t in types.Concat(types.Select(t => t.BaseType)).Where(t => t != null && !t.ContainsGenericParameters && t.Assembly == typeof(BackBone).Assembly).Distinct()) {
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if(!f.IsLiteral && !f.IsInitOnly) loaded.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
	}

	protected GameTest() {
		Restart();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		Console.SetOut(output);
	}

	// A new start of the app on the same device: what was saved stays.
	protected static void Restart() {
		string data = Application.persistentDataPath;
		foreach(KeyValuePair<FieldInfo, object> f in loaded) {
			object v = f.Value;
			f.Key.SetValue(null, v == null || v is ValueType || v is string || v is Delegate ? v : Activator.CreateInstance(v.GetType()));
		}
		Application.persistentDataPath = data;
	}

	protected static void Start() {
		Program.Build();
		Engine.Frame();
	}

	protected string Said() {
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	protected static void Frames(int count) {
		for(int i = 0; i < count; i++) Engine.Frame();
	}

	// Frames at the pace of real time until done, for answers from the network.
	protected static void Until(Func<bool> done) {
		for(int i = 0; i < 300 && !done(); i++) {
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	protected static void Tap(string name) {
		Engine.Tap(GameObject.Find(name));
	}

	protected static void Answer(string button) {
		EtceteraAndroidManager.alertButtonClickedEvent(button);
	}

	protected static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
}
