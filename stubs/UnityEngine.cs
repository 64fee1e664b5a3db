// Stand-in for the game engine (Unity), which is not here: only the members that the scripts use,
// and the few that the example and tests need to do the engine's part. Engine.Frame runs one frame;
// Application.scenes and Application.buildScene are the host's build list and scene contents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static int frameCount;

		/// <summary>
		/// Awake, then Start once, before the first Update of each enabled script of an active object;
		/// coroutines and repeating invokes resume after its Update.
		/// </summary>
		public static void Frame(float seconds)
		{
			// Awake runs in pass 0 of the next Frame, and only for an enabled script of an active
			// object; Unity calls Awake as soon as an active object is created or loaded, even for
			// a disabled script.
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (int step = 0; step < 3; step++)
			{
				foreach (var go in objects.ToArray())
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour b && b && b.enabled && go.activeSelf)
							b.Step(step);
			}
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			if (o is GameObject go)
			{
				// Destroy works at once here, deactivating the object and dropping it from the
				// scene; Unity delays destruction until after the current Update loop.
				go.SetActive(false);
				Engine.objects.Remove(go);
				foreach (var c in go.components)
					c.destroyed = true;
			}
			// A component that is destroyed on its own stays in its object's component list here;
			// Unity removes it.
			o.destroyed = true;
		}

		/// <summary>
		/// Clones a GameObject, or a component's GameObject, with its components, and returns the
		/// clone of the same kind.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? (original as Component).gameObject;
			var clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.components.Clear();
			Object result = clone;
			foreach (var c in source.components)
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour b)
				{
					b.step = 0;
					b.routines = new List<Routine>();
				}
				clone.components.Add(copy);
				if (c == source.transform)
					clone.transform = (Transform)copy;
				if (c == original)
					result = copy;
			}
			clone.transform.parent = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.activeSelf = source.activeSelf;
			return (T)result;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeSelf);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			if (c is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		/// <summary>
		/// Deactivating calls OnDisable on the enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			// Activating calls nothing here; Unity calls OnEnable, and Awake the first time.
			if (activeSelf && !value)
				SendMessage("OnDisable", null);
			activeSelf = value;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour b && b.enabled)
					b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	internal class Routine
	{
		public IEnumerator body;
		public float until;
		public int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal int step;
		internal List<Routine> routines = new List<Routine>();

		internal void Step(int now)
		{
			if (now < 2 && step == now)
			{
				step++;
				Call(now == 0 ? "Awake" : "Start", null);
			}
			else if (now == 2 && step == 2)
			{
				Call("Update", null);
				foreach (var r in routines.ToArray())
					if (r.frame < Engine.frameCount && Time.time >= r.until && this && routines.Contains(r))
						Resume(r);
			}
		}

		internal void Call(string methodName, object value)
		{
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		/// <summary>
		/// Runs to the first yield now. A yield of null or 0 waits a frame; WaitForSeconds waits game time.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Resume(new Routine { body = routine });
		}

		/// <summary>
		/// Also ends a coroutine that calls it, once that coroutine yields.
		/// </summary>
		public void StopAllCoroutines()
		{
			routines = new List<Routine>();
		}

		void Resume(Routine r)
		{
			var running = routines;
			routines.Remove(r);
			if (!r.body.MoveNext() || running != routines)
				return;
			var wait = r.body.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = Engine.frameCount;
			routines.Add(r);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Call(methodName, null);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A rotation, kept as its three axes.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 right, up, forward;
		public static Quaternion identity = new Quaternion { right = new Vector3(1, 0, 0), up = new Vector3(0, 1, 0), forward = new Vector3(0, 0, 1) };

		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
			return new Quaternion { right = r, up = Vector3.Cross(f, r), forward = f };
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field, so setting it keeps localPosition and moves the object; Unity's parent
		/// setter keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}
		public Vector3 right { get { return rotation.right; } }
		public Vector3 up { get { return rotation.up; } }
		public Vector3 forward { get { return rotation.forward; } }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var d = point - position;
			return new Vector3(Vector3.Dot(d, right), Vector3.Dot(d, up), Vector3.Dot(d, forward));
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { var m = magnitude; return m > 0 ? this * (1 / m) : this; } }

		public void Normalize()
		{
			this = normalized;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct LayerMask
	{
	}

	public struct RaycastHit
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class Collider : Component
	{
		/// <summary>
		/// Stands for a sphere collider; Unity's base Collider has no radius.
		/// </summary>
		public float radius = 1;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the first other sphere collider that the moving sphere meets ahead. As in the engine,
		/// a collider that the sphere overlaps at the start is not hit.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			foreach (var go in Engine.objects)
			{
				var c = go.GetComponent<Collider>();
				if (!c || !go.activeSelf)
					continue;
				var to = c.transform.position - origin;
				float along = Vector3.Dot(to, direction), reach = radius + c.radius;
				if (to.magnitude > reach && along > 0 && (to - direction * along).magnitude <= reach)
					return true;
			}
			return false;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeSinceLevelLoad;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float fieldOfView = 60;

		public Camera()
		{
			// The last Camera constructed becomes main, whatever its tag; Unity's Camera.main is
			// the first enabled camera tagged MainCamera.
			main = this;
		}

		/// <summary>
		/// A plain perspective projection; a point behind the camera gets z &lt;= 0.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = transform.InverseTransformPoint(position);
			var f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// For an overlay canvas (no camera) a rectangle's position is in screen pixels.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = (Vector3)screenPoint - rect.position;
			return true;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip lastOneShot;

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
		}
	}

	/// <summary>
	/// Prefs live for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public enum AndroidActivityIndicatorStyle
	{
		Large,
		Small
	}

	/// <summary>
	/// No device: keeps what it was told.
	/// </summary>
	public static class Handheld
	{
		public static AndroidActivityIndicatorStyle style;
		public static bool activityIndicatorStarted;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) { style = value; }
		public static void StartActivityIndicator() { activityIndicatorStarted = true; }
	}

	public static class Application
	{
		public static string[] scenes = new string[0];
		public static Action<string> buildScene;
		public static int loadedLevel;
		public static string openedURL;

		public static string loadedLevelName { get { return scenes[loadedLevel]; } }

		/// <summary>
		/// Ends the old scene's objects, restarts timeSinceLevelLoad and has the host build the scene.
		/// A number outside the build's list throws.
		/// </summary>
		public static void LoadLevel(int index)
		{
			var name = scenes[index];
			// The old scene is destroyed and the new one built during the call; Unity loads the
			// scene on the next frame.
			foreach (var go in Engine.objects.ToArray())
				Object.Destroy(go);
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			buildScene(name);
		}

		public static void LoadLevel(string name)
		{
			// An unknown name gives index -1, and scenes[-1] throws before anything is destroyed;
			// Unity logs an error instead.
			LoadLevel(Array.IndexOf(scenes, name));
		}

		/// <summary>
		/// No renderer: writes a blank placeholder file.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, new byte[0]);
		}

		/// <summary>
		/// No browser: logs and keeps the address.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			openedURL = url;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		/// <summary>
		/// Defaults to all zeros, so alpha is 0; Unity's Image color defaults to white with alpha
		/// 1.
		/// </summary>
		public Color color;
	}
}
