// Stand-in for the Unity engine (UnityEngine, with its UI, EventSystems, SceneManagement and Video parts),
// which does not run here: only the members that the app's scripts call, plus Frames, the small loop through which a host plays the engine's part (Start, Update,
// coroutines and simulated time).
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		internal Object clone() {
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Copies a GameObject with its children and components; fields of the copied components that
		/// referred inside the original are pointed at the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var copies = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here: any other original makes this cast give null
			// and the call throw, whereas Unity's Instantiate also copies components and other
			// objects.
			GameObject copy = (original as GameObject).copy(copies);
			foreach (Object component in copies.Values.Where(c => c is Component)) {
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object target)) {
							field.SetValue(component, target);
						}
					}
				}
			}
			copy.name = original.name + "(Clone)";
			return copy as T;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name = "GameObject", params Type[] components) {
			this.name = name;
			add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
				AddComponent(type);
			}
			Frames.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>The newest active object of that name, as a host looks up what a script made.</summary>
		public static GameObject Find(string name) {
			return Frames.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive(bool value) {
			active = value;
		}

		public Component AddComponent(Type type) {
			return add((Component)Activator.CreateInstance(type));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found == null && child.gameObject.activeSelf) {
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		private Component add(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal GameObject copy(Dictionary<Object, Object> copies) {
			var go = (GameObject)clone();
			go.components = new List<Component>();
			copies[this] = go;
			foreach (Component component in components) {
				var copied = (Component)component.clone();
				if (copied is MonoBehaviour behaviour) {
					behaviour.started = false;
				}
				copies[component] = go.add(copied);
			}
			go.transform.parentTransform = null;
			go.transform.children = new List<Transform>();
			foreach (Transform child in transform.children) {
				child.gameObject.copy(copies).transform.SetParent(go.transform, false);
			}
			Frames.objects.Add(go);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Frames.start(this, null, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return Frames.start(this, methodName, (IEnumerator)method.Invoke(this, null));
		}

		public void StopCoroutine(string methodName) {
			Frames.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	/// <summary>
	/// The host's part of the engine: each frame calls Start once, then Update, on every active
	/// MonoBehaviour, and resumes the coroutines whose wait is over.
	/// </summary>
	public static class Frames {
		private const float frameTime = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs frames until that much simulated time has passed; at least one.</summary>
		public static void Run(float seconds = 0) {
			float end = Time.time + seconds;
			do {
				step();
			} while (Time.time < end);
		}

		/// <summary>Drops every object and coroutine, as leaving a scene does.</summary>
		public static void Clear() {
			objects.Clear();
			coroutines.Clear();
		}

		private static void step() {
			// Time is simulated: each frame adds exactly 1/30 second whatever the real clock does,
			// so a second is about 30 frames.
			Time.time += frameTime;
			Coroutine[] waiting = coroutines.ToArray();
			foreach (MonoBehaviour behaviour in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())) {
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
					if (!behaviour.started) {
						behaviour.started = true;
						call(behaviour, "Start");
					}
					call(behaviour, "Update");
				}
			}
			foreach (Coroutine coroutine in waiting) {
				if (coroutine.resumeAt <= Time.time && coroutines.Contains(coroutine)) {
					advance(coroutine);
				}
			}
		}

		private static void call(MonoBehaviour behaviour, string methodName) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				method.Invoke(behaviour, null);
			}
		}

		internal static Coroutine start(MonoBehaviour owner, string name, IEnumerator routine) {
			var coroutine = new Coroutine { owner = owner, name = name, routine = routine };
			coroutines.Add(coroutine);
			advance(coroutine);
			return coroutine;
		}

		private static void advance(Coroutine coroutine) {
			if (!coroutine.routine.MoveNext()) {
				coroutines.Remove(coroutine);
				return;
			}
			var wait = coroutine.routine.Current as WaitForSeconds;
			// Any yielded value but WaitForSeconds, a nested coroutine included, resumes on the
			// next frame; Unity would wait until a yielded coroutine finished.
			coroutine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public Vector3 position {
			// World position is only the sum of the local positions up the parents; unlike Unity,
			// parent scale and rotation are ignored.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			if (worldPositionStays) {
				position = world;
			}
		}
	}

	/// <summary>The transform of a UI object; the host sets its rect.</summary>
	public class RectTransform : Transform {
		public Rect rect;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes the size from a PNG's header; no pixels are decoded.</summary>
		public bool LoadImage(byte[] data) {
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') {
				return false;
			}
			width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			return true;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			// The rect and pivot are ignored, where Unity uses them to cut the sprite from the
			// texture.
			return new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() {
			// Only sets the flag: no sound plays, and isPlaying stays true, where Unity's turns
			// false when the clip ends.
			isPlaying = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Application {
		public static string persistentDataPath = Directory.GetCurrentDirectory();
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string openedURL { get; private set; }

		public static void OpenURL(string url) {
			// Only records the URL, where Unity opens it.
			openedURL = url;
		}
	}

	/// <summary>Serves the assets that the host registered under a path; null for any other path.</summary>
	public static class Resources {
		private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void register(string path, Object asset) {
			assets[path] = asset;
		}

		public static Object Load(string path, Type systemTypeInstance) {
			return assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) {
			return random.Next(minInclusive, maxExclusive);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	/// <summary>Keeps the names of the loaded scenes; the scenes themselves are not built here.</summary>
	public static class SceneManager {
		public static readonly List<string> loadedScenes = new List<string>();

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			// Only the name list changes: no objects are made or destroyed, where Unity's single
			// load destroys the old scene's objects.
			if (mode == LoadSceneMode.Single) {
				loadedScenes.Clear();
			}
			loadedScenes.Add(sceneName);
		}

		public static void LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			// Loads at once and returns nothing, where Unity's returns an AsyncOperation that
			// completes later.
			LoadScene(sceneName, mode);
		}

		public static bool UnloadScene(string sceneName) {
			return loadedScenes.Remove(sceneName);
		}
	}
}

namespace UnityEngine.Video {
	public class VideoPlayer : Behaviour {
		public string url;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IBeginDragHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Button : Behaviour {
	}

	public class ScrollRect : Behaviour {
	}
}
