// Stand-in for the UnityEngine game engine: values, settings, output and the components that the
// scripts use. What a person would see (a URL opened, the app quitting, a log line) is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color operator *(Color x, Color y) { return new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a); }
		public static Color Lerp(Color x, Color y, float t) {
			return new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t));
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return MathF.Round(f); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen {
		/// <summary>
		/// These are fixed at 1280 by 720 and can be assigned in this stub, while in Unity they
		/// report the real screen and are read-only.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Application {
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
		public static bool isPlaying = true, isEditor;
		public static string identifier = "com.example.game";

		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		public static void Quit() { Console.WriteLine("Application: quit"); }
		public static void OpenURL(string url) { Console.WriteLine("Application: open " + url); }
	}

	// Kept in prefs.json under persistentDataPath, so they last to the next start.
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				string path = Path.Combine(Application.persistentDataPath, "prefs.json");
				if(file != path) {
					file = path;
					prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static string GetString(string key, string defaultValue) {
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			Prefs[key] = value;
			// The file is rewritten on every set, while Unity keeps changes in memory until Save
			// or quit.
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public class ExecuteInEditMode : Attribute { }

	public class Camera : Component {
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main {
			get {
				// Takes the first active object that has a Camera, with none of the MainCamera tag
				// check that Unity uses.
				GameObject g = Engine.objects.Find(o => o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		// World units per screen pixel of this orthographic camera.
		float unit { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Material : Object {
		public Color color;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material;
		/// <summary>
		/// This is the same object as material here, while Unity's material gives each renderer its
		/// own copy.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color;
	}

	public class Font : Object {
		public int fontSize;
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
		public Font font;
		public float characterSize = 1;
		public Color color;
	}

	public class ParticleSystem : Component {
		public Color startColor;
	}

	public class AudioSource : Component {
		/// <summary>
		/// Plays no sound in this stub.
		/// </summary>
		public void Play() { }
	}
}

namespace UnityEngine.UI { }
