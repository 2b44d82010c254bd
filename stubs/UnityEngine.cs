// Stand-in for the UnityEngine game engine: only the members that the scripts in src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the object with its components and its children.
		public static GameObject Instantiate(GameObject original)
		{
			// The copy keeps the original's name, whereas Unity appends "(Clone)". MemberwiseClone
			// also leaves a component's references pointing at the original's objects, while Unity
			// redirects references inside the copied hierarchy to the copies.
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			foreach (Component component in original.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children.ToList())
				Instantiate(child.gameObject).transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) { this.name = name; transform = new Transform(this); }

		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// The Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
		/// unlike Unity.
		/// </summary>
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the method of that name on every component that has one.
		public void SendMessage(string methodName)
		{
			// A component with no such method is silently skipped, whereas Unity's default logs an
			// error when nothing receives the message.
			foreach (Component component in components.ToList())
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		object Call(string methodName, params object[] args)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
		}

		// There is no clock here: the call is made at once.
		public void Invoke(string methodName, float time) { Call(methodName); }
		/// <summary>
		/// The routine runs to its end within this call, so its yields wait for nothing; Unity
		/// resumes a coroutine over later frames.
		/// </summary>
		public void StartCoroutine(string methodName) { Run((IEnumerator)Call(methodName)); }
		public void StartCoroutine(string methodName, object value) { Run((IEnumerator)Call(methodName, value)); }
		static void Run(IEnumerator routine) { while (routine.MoveNext()) { } }
	}

	// Positions are world positions; a child keeps its offset from its parent.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		internal Transform(GameObject gameObject) { this.gameObject = gameObject; }

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			// Scale and rotation play no part here, whereas Unity applies the parent's scale and
			// rotation to a child's local position.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = world;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})"); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public override string ToString() { return FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})"); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public class Camera : Component
	{
		public static Camera main;
		/// <summary>
		/// main is the last Camera constructed, whereas Unity's Camera.main is the enabled camera
		/// tagged MainCamera.
		/// </summary>
		public Camera() { main = this; }

		// A ray straight ahead from the screen point.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1)); }
	}

	// The pointer's state, set by the host for each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
	}

	// Kept in a file under Application.persistentDataPath, so that the values last to the next start.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (path != file) {
					file = path;
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		static string Get(string key) { return Values.TryGetValue(key, out string value) ? value : null; }

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); if (File.Exists(file)) File.Delete(file); }
		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(Get(key), out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0) { return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// The host may choose another folder; tests use a temporary one.
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordPuzzle");
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine(FormattableString.Invariant($"{gameObject.name} plays {clip.name} at volume {AudioListener.volume}")); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture2D : Object
	{
		byte[] data;
		public Texture2D(int width, int height) { }
		/// <summary>
		/// The bytes are kept without decoding and true is always returned, so EncodeToPNG gives
		/// back exactly the loaded file.
		/// </summary>
		public bool LoadImage(byte[] bytes) { data = bytes; return true; }
		public byte[] EncodeToPNG() { return data; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	// A GET of the url over HTTP, through the proxy that http_proxy names, if any.
	public class WWW : IDisposable
	{
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		/// <summary>
		/// The request blocks until it finishes, so isDone is true at once; Unity's WWW loads in
		/// the background.
		/// </summary>
		public WWW(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			try {
				using HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = proxy != null });
				using HttpResponseMessage response = client.GetAsync(url).Result;
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
					return;
				}
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				text = System.Text.Encoding.UTF8.GetString(bytes);
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public Texture2D texture {
			get {
				if (bytes == null) return null;
				Texture2D texture = new Texture2D(2, 2);
				texture.LoadImage(bytes);
				return texture;
			}
		}

		public void Dispose() { }
	}
}
