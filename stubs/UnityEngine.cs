// Stand-in for the Unity engine, a host not rebuilt here: what the scripts call, a scene list
// and a frame that the caller runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Quaternion { public static Quaternion identity; }
	public struct Rect { public float width, height; }
	public struct Touch { public Vector2 position; }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
		public static Color black => new(0, 0, 0, 1);
	}

	public static class Random {
		static System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Time {
		public static float time, fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	// Set by the caller as a device would; a press lasts one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld;
		public static List<Touch> touches = new();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// The button number is ignored, so every button reads the same flags; Unity checks the
		/// button given.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButton(int button) => mouseHeld;
	}

	public static class Application {
		public static string loadedLevelName;

		// Empties the live scene; the caller then builds the level.
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			GameObject.scene.Clear();
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object {
		public string name;

		/// <summary>
		/// The object leaves the scene at once and must be a GameObject; Unity can also destroy
		/// components and waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject g = (GameObject)obj;
			g.transform.SetParent(null);
			Remove(g);
		}

		static void Remove(GameObject g) {
			GameObject.scene.Remove(g);
			foreach(Transform child in g.transform.children){
				Remove(child.gameObject);
			}
		}

		// A live copy of the object and its components, at the position given.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only the object's own components are copied, shallowly, and no children are; Unity
			// clones the whole hierarchy.
			GameObject o = (GameObject)original;
			GameObject copy = new GameObject(o.name) { tag = o.tag };
			foreach(Component c in o.components.Skip(1)){
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() => GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new();
		public string tag;
		public List<Component> components = new();
		public Transform transform => (Transform)components[0];

		public GameObject(string name) {
			this.name = name;
			// Every object starts with a RectTransform as its first component; in Unity a plain
			// GameObject gets a Transform.
			components.Add(new RectTransform { gameObject = this });
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Transform parent;
		public List<Transform> children = new();

		public void SetParent(Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public void SetAsFirstSibling() { parent.children.Remove(this); parent.children.Insert(0, this); }
		public void SetAsLastSibling() { parent.children.Remove(this); parent.children.Add(this); }

		// Turns the position about the axis through the point, in degrees.
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			N.Quaternion q = N.Quaternion.CreateFromAxisAngle(new N.Vector3(axis.x, axis.y, axis.z), angle * System.MathF.PI / 180);
			N.Vector3 d = N.Vector3.Transform(new N.Vector3(position.x - point.x, position.y - point.y, position.z - point.z), q);
			position = new(point.x + d.X, point.y + d.Y, point.z + d.Z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Rect rect => new() { width = sizeDelta.x, height = sizeDelta.y };
	}

	public class Texture : Object {
		public int width, height;
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public List<AudioClip> played = new();
		public void Play() => played.Add(clip);
		public void PlayOneShot(AudioClip c) => played.Add(c);
	}

	public class Animation : Component {
		public string playing;
		public void CrossFade(string animation) => playing = animation;
	}

	public class MonoBehaviour : Component {
		bool started;
		public bool enabled = true;
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();

		bool Live => GameObject.scene.Contains(gameObject);

		// Runs to the first yield now; the rest resumes once its wait has passed.
		public void StartCoroutine(IEnumerator routine) {
			if(Live && routine.MoveNext()){
				routines.Add((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		// One engine frame: Start before the first Update, Update while enabled, then the coroutines due.
		public static void Frame(int count = 1) {
			for(int i = 0; i < count; i ++){
				MonoBehaviour[] live = FindObjectsOfType<MonoBehaviour>();
				foreach(MonoBehaviour b in live.Where(b => !b.started)){
					b.started = true;
					// Start runs here even when enabled is false; Unity calls it only once the
					// script is enabled.
					if(b.Live) b.Call("Start");
				}
				foreach(MonoBehaviour b in live.Where(b => b.Live && b.enabled)) b.Call("Update");
				foreach(var r in routines.ToList()){
					if(r.owner.Live && r.due > Time.time + 0.001f) continue;
					routines.Remove(r);
					if(r.owner.Live) r.owner.StartCoroutine(r.routine);
				}
				Time.time += Time.fixedDeltaTime;
				Input.mouseDown = false;
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Texture mainTexture;
		public Color color = new(1, 1, 1, 1);

		public void SetNativeSize() => GetComponent<RectTransform>().sizeDelta = new Vector2(mainTexture.width, mainTexture.height);
		/// <summary>
		/// Both fades set the colour at once and ignore the duration; Unity tweens the canvas
		/// renderer over time and leaves the colour field alone.
		/// </summary>
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) => color = new(target.r, target.g, target.b, useAlpha ? target.a : color.a);
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
	}
}

namespace UnityEngine.EventSystems {

	public class PointerEventData {}
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}
