// Stand-in for the Unity engine: only what the game's scripts call; Engine.Frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();

		/// <summary>
		/// Unlike Unity, objects with activeSelf false still get Start and Update here.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			var all = scene.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
			foreach (var b in all.Where(b => !b.started)) { b.started = true; b.SendMessage("Start"); }
			foreach (var b in all) b.SendMessage("Update");
			foreach (var b in all)
				foreach (var c in b.routines.ToList()) if (!c.Step()) b.routines.Remove(c);
		}
	}

	public class Object {
		/// <summary>
		/// Removes only a GameObject, and at once; Unity also destroys components, at the end of
		/// the frame.
		/// </summary>
		public static void Destroy(Object o) { Engine.scene.Remove(o as GameObject); }
	}

	public class GameObject : Object {
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.scene.Add(this); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public void SetActive(bool value) { activeSelf = value; }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		/// <summary>
		/// Calls the method on this component only and stays silent when none exists; Unity's
		/// SendMessage reaches every MonoBehaviour on the object and logs an error without a
		/// receiver.
		/// </summary>
		public void SendMessage(string name) {
			GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Transform Find(string name) { return Engine.scene.FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform; }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine(routine);
			if (c.Step()) routines.Add(c);
			return c;
		}
	}

	// A yielded IEnumerator runs nested; anything else waits for the next frame.
	public class Coroutine {
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Coroutine(IEnumerator routine) { stack.Push(routine); }
		/// <summary>
		/// A yielded Coroutine only waits one frame here; Unity waits for it to finish.
		/// </summary>
		internal bool Step() {
			while (stack.Count > 0) {
				if (!stack.Peek().MoveNext()) stack.Pop();
				else if (stack.Peek().Current is IEnumerator inner) stack.Push(inner);
				else return true;
			}
			return false;
		}
	}

	public static class Time { public static float deltaTime; }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Log(message); }
	}

	public static class Application {
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory only; Unity's PlayerPrefs keep them between launches.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
	}

	public class WWW : IDisposable {
		static HttpClient http = new HttpClient();
		byte[] bytes;
		public string text = "", error;
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			try {
				var r = form == null ? http.GetAsync(url).Result : http.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				bytes = r.Content.ReadAsByteArrayAsync().Result;
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) { error = e.GetBaseException().Message; }
		}
		public Texture2D texture { get {
			var img = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
			var pixels = new Color[img.Width * img.Height];
			byte[] d = img.Data;
			for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(d[4 * i] / 255f, d[4 * i + 1] / 255f, d[4 * i + 2] / 255f, d[4 * i + 3] / 255f);
			var tex = new Texture2D(img.Width, img.Height);
			tex.SetPixels(pixels);
			return tex;
		} }
		public void Dispose() { bytes = null; }
	}

	public class Texture2D {
		Color[] pixels;
		public int width, height;
		public Texture2D(int width, int height) { Reinitialize(width, height); }
		public void Reinitialize(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color[] GetPixels() { return pixels; }
		public void SetPixels(Color[] colors) { pixels = colors; }
		public void Apply() { }
	}

	public record struct Color(float r, float g, float b, float a) {
		/// <summary>
		/// Unlike Unity, which clamps t to 0..1, this Lerp goes past the ends.
		/// </summary>
		public static Color Lerp(Color x, Color y, float t) { return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
	}
	public record struct Rect(float x, float y, float width, float height);
	public record struct Vector2(float x, float y);
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0f, 1f); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
	}

	public class Sprite {
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
	}

	public class TextAsset {
		public string text;
		public TextAsset(string text) { this.text = text; }
	}
}

namespace UnityEngine.UI {
	public class Image : Component { public Sprite sprite; }
	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement { }
