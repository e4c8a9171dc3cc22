// Stand-in for the Unity engine, which can't run here: not the engine, only the members that the
// game's scripts and the start call, behaving as the scripts rely on (the engine's null, the order of
// the lifecycle calls, scaled time, immediate-mode GUI, touches), plus Engine, a small frame loop and
// scene loader that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Runs frames and loads scenes by name, each built by a builder the start hands to Boot. Loads,
	/// sounds, ads, the spinner, URLs and Debug.Log add lines to log; the GUI drawn in the last frame
	/// is in gui.
	/// </summary>
	public static class Engine {
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> gui = new List<string>();
		public static string scene;
		/// <summary>Where a touch released in the next frame clicks, in GUI points (origin top-left).</summary>
		public static Vector2? click;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<Wait> waits = new List<Wait>();
		internal static string loading;
		internal static (string name, Action build)[] scenes;

		/// <summary>Forgets every object, preference and wait, then loads the first scene.</summary>
		public static void Boot(params (string name, Action build)[] builders) {
			foreach (GameObject g in objects.ToArray()) {
				Kill(g);
			}
			destroying.Clear();
			waits.Clear();
			log.Clear();
			gui.Clear();
			PlayerPrefs.prefs.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Application.targetFrameRate = 60;
			Input.multiTouchEnabled = false;
			Input.touches = new Touch[0];
			click = null;
			scenes = builders;
			Application.LoadLevel(0);
			EndFrame();
		}

		/// <summary>
		/// One frame: Start for what has not started, Update, due Invoke calls and coroutines, OnGUI,
		/// then the pending scene load and destroys.
		/// </summary>
		public static void Frame() {
			Time.deltaTime = Time.timeScale / Application.targetFrameRate;
			Time.time += Time.deltaTime;
			MonoBehaviour[] all = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in all) {
				if (Live(b) && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in all) {
				if (Live(b) && b.started) Call(b, "Update");
			}
			foreach (Wait w in waits.ToArray()) {
				if (Live(w.owner) && w.at <= Time.time) w.Resume();
			}
			gui.Clear();
			foreach (MonoBehaviour b in all) {
				if (Live(b) && b.started) Call(b, "OnGUI");
			}
			click = null;
			EndFrame();
		}

		public static void Log(string line) {
			log.Add(line);
		}

		static bool Live(Component c) {
			return c && c.gameObject.activeInHierarchy;
		}

		static void EndFrame() {
			if (loading != null) {
				foreach (GameObject g in objects.ToArray()) {
					if (g.transform.parent is null && !g.kept) Kill(g);
				}
				scene = loading;
				loading = null;
				Application.loadedLevel = Array.FindIndex(scenes, s => s.name == scene);
				scenes[Application.loadedLevel].build();
			}
			foreach (Object o in destroying) {
				Kill(o);
			}
			destroying.Clear();
			waits.RemoveAll(w => !w.owner);
		}

		static void Kill(Object o) {
			o.destroyed = true;
			if (o is GameObject g && objects.Remove(g)) {
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				foreach (GameObject child in objects.Where(x => ReferenceEquals(x.transform.parent, g.transform)).ToArray()) {
					Kill(child);
				}
			}
		}

		/// <summary>Calls a method by name, public or private; one without parameters ignores the value.</summary>
		internal static object Call(object target, string method, object value = null) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>A pending Invoke call (no routine) or a coroutine, due at a time in scaled seconds.</summary>
		internal class Wait {
			internal MonoBehaviour owner;
			internal string method;
			internal IEnumerator routine;
			internal float at;

			internal void Resume() {
				if (routine == null) {
					waits.Remove(this);
					Call(owner, method);
				} else if (routine.MoveNext()) {
					at = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
				} else {
					waits.Remove(this);
				}
			}
		}
	}

	/// <summary>A destroyed object equals null and is false, as in the engine.</summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			Engine.destroying.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds first what the type's RequireComponent names; Awake runs when the object is active.</summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!GetComponent(required.type)) AddComponent(required.type);
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				Engine.Call(c, methodName, value);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.waits.Add(new Engine.Wait { owner = this, method = methodName, at = Time.time + time });
		}

		/// <summary>Runs to the first yield now; a WaitForSeconds resumes it after that much scaled time.</summary>
		public void StartCoroutine(string methodName) {
			Engine.Wait w = new Engine.Wait { owner = this, method = methodName, routine = (IEnumerator)Engine.Call(this, methodName) };
			Engine.waits.Add(w);
			w.Resume();
		}

		public void StopCoroutine(string methodName) {
			Engine.waits.RemoveAll(w => ReferenceEquals(w.owner, this) && w.routine != null && w.method == methodName);
		}
	}

	/// <summary>Position, rotation as Euler angles (pitch x, yaw y) and parent.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;

		public int childCount {
			get { return Engine.objects.Count(g => ReferenceEquals(g.transform.parent, this)); }
		}

		public Vector3 forward {
			get {
				float pitch = eulerAngles.x * MathF.PI / 180, yaw = eulerAngles.y * MathF.PI / 180;
				return new Vector3(MathF.Cos(pitch) * MathF.Sin(yaw), -MathF.Sin(pitch), MathF.Cos(pitch) * MathF.Cos(yaw));
			}
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public void Play() {
			Engine.Log("AudioSource.Play " + clip?.name + (loop ? " (loop)" : ""));
		}

		public void Stop() {
			Engine.Log("AudioSource.Stop " + clip?.name);
		}

		public void PlayOneShot(AudioClip clip) {
			Engine.Log("AudioSource.PlayOneShot " + clip?.name);
		}
	}

	/// <summary>A screen-space picture; pixelInset is in screen pixels, origin bottom-left.</summary>
	public class GUITexture : Component {
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition) {
			return pixelInset.Contains(screenPosition);
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Font : Object {}
	public class AudioClip : Object {}

	public class GUIStyle {
		public string name;
	}

	/// <summary>Immediate-mode GUI: each control is recorded; a Button takes the frame's click once.</summary>
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image) {
			Draw("DrawTexture", position, image?.name, "");
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Draw("Label", position, style?.name, text);
		}

		public static void Box(Rect position, string text) {
			Draw("Box", position, null, text);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			Draw("Button", position, style?.name, text);
			if (Engine.click == null) return false;
			Vector2 point = new Vector2(Engine.click.Value.x / matrix.scale.x, Engine.click.Value.y / matrix.scale.y);
			if (!position.Contains(point)) return false;
			Engine.click = null;
			return true;
		}

		static void Draw(string kind, Rect position, string name, string text) {
			Engine.gui.Add(string.Join(" ", new[] { kind, position.ToString(), name, text.Replace("\n", "\\n") }.Where(part => !string.IsNullOrEmpty(part))));
		}
	}

	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>The angle in degrees between two directions.</summary>
		public static float Angle(Vector3 from, Vector3 to) {
			float dot = from.x * to.x + from.y * to.y + from.z * to.z;
			float lengths = MathF.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
			return MathF.Acos(Mathf.Clamp(dot / lengths, -1, 1)) * 180 / MathF.PI;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	/// <summary>Holds only the scale, the one part that the scripts set.</summary>
	public struct Matrix4x4 {
		internal Vector3 scale;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			return new Matrix4x4 { scale = scale };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	/// <summary>deltaTime is 1/targetFrameRate times timeScale; time advances by it.</summary>
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	/// <summary>Kept in memory; a key never set reads 0.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			prefs.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}
	}

	public static class Application {
		public static int targetFrameRate = 60;
		public static int loadedLevel;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.Log("LoadLevel " + name);
			Engine.loading = name;
		}

		public static void LoadLevel(int index) {
			LoadLevel(Engine.scenes[index].name);
		}

		public static void OpenURL(string url) {
			Engine.Log("OpenURL " + url);
		}
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {}

		public static void StartActivityIndicator() {
			Engine.Log("Handheld.StartActivityIndicator");
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Log("Debug.Log " + message);
		}
	}

	/// <summary>The touches the start sets for a frame: screen pixels, origin bottom-left.</summary>
	public static class Input {
		public static bool multiTouchEnabled;
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		internal Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}
}
