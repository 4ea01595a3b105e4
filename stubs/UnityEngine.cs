// Stand-in for the Unity 4 engine (UnityEngine): the objects, components, lifecycle, coroutines and
// simple rigidbody motion that the game's scripts use, run frame by frame by the host program.
// It is not the engine: nothing is drawn, there are no scene files (the host builds each scene) and
// no collisions (the host reports them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Copies the prefab with its children; fields that point inside it point inside the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Copy((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			List<MonoBehaviour> scripts = map.Values.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in scripts)
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(b) is Object o && map.ContainsKey(o))
							f.SetValue(b, map[o]);
			foreach (MonoBehaviour b in scripts)
				Engine.Call(b, "Awake");
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// Casts to GameObject, so a component passed here throws, where Unity would remove
			// just that component.
			Engine.doomed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).keep = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public Transform transform;
		internal bool active = true, keep;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Awake runs at once, or after the whole scene is built while the engine loads one.</summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				if (Engine.deferred != null) Engine.deferred.Add(b);
				else Engine.Call(b, "Awake");
			}
			return c;
		}

		/// <summary>An object that has none gets a blank one, as a placeholder for the scene's.</summary>
		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			// Unlike Unity, where GetComponent gives null when the object has no such component.
			return components.FirstOrDefault(type.IsInstanceOfType) ?? AddComponent(type);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>Calls the method of that name, private ones too, on every script of the object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// Unity sends no messages to inactive objects; this stub calls the scripts whether the
			// object is active or not.
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>A name (or path) that no live object has gives a new blank object: a placeholder.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, 2);
			// Unity gives null for a name that no active object has.
			GameObject found = Engine.objects.FirstOrDefault(o => o.active && o.name == parts[0]) ?? new GameObject(parts[0]);
			return parts.Length == 1 ? found : found.transform.Find(parts[1]).gameObject;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			owner.components.Add(c);
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs to the first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(r => r.owner == this);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}

		/// <summary>A child path that isn't there gives new blank children.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform child = t.children.FirstOrDefault(c => c.name == part);
				// Unity's Transform.Find gives null here instead of making a child.
				if (child == null)
				{
					child = new GameObject(part).transform;
					child.parent = t;
				}
				t = child;
			}
			return t;
		}
	}

	public class Renderer : Behaviour { }

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// Empty, where Unity moves the line's vertex at that index.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Collider : Behaviour { }

	/// <summary>Mass 1; no collisions.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity;

		public void AddForce(Vector3 force)
		{
			velocity += force * 0.02f;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Debug.Log("Audio: " + name + " plays " + clip?.name);
		}

		public void Stop()
		{
			Debug.Log("Audio: " + name + " stops");
		}

		public void PlayOneShot(AudioClip sound)
		{
			Debug.Log("Audio: " + name + " plays once " + sound.name);
		}
	}

	/// <summary>A plain camera: the world is the screen.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			// The first camera on any active object, enabled or tagged or not; Unity's Camera.main
			// takes the first enabled camera tagged MainCamera.
			get { return Engine.objects.Where(o => o.active).SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Gives the point back unchanged, unlike Unity, which turns screen pixels into world
			// coordinates through the camera.
			return position;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>The host's handle on the stand-in: scenes, prefabs and frames of 0.02 s.</summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static List<MonoBehaviour> deferred;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static string nextLevel;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static List<Routine> routines = new List<Routine>();
		static double time;
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until;
			public int after;

			public void Step()
			{
				bool more = false;
				try { more = steps.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); }
				if (!more)
				{
					routines.Remove(this);
					return;
				}
				after = frame;
				until = time + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			r.Step();
		}

		/// <summary>Calls a script's method by name, as SendMessage and the lifecycle do; false if it has none.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null) return false;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		/// <summary>Motion, Start, Update, coroutines, then the frame's destroys and level load.</summary>
		public static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			List<GameObject> live = objects.Where(o => o.active).ToList();
			foreach (Rigidbody r in live.SelectMany(o => o.components.OfType<Rigidbody>()))
			{
				if (r.useGravity) r.velocity.y -= 9.81f * Time.deltaTime;
				r.transform.position += r.velocity * Time.deltaTime;
			}
			List<MonoBehaviour> scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in scripts)
				Call(b, "Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && frame > r.after && time >= r.until - 1e-4)
					r.Step();
			foreach (GameObject o in doomed.ToList())
				Remove(o);
			doomed.Clear();
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}

		/// <summary>Replaces the scene, keeping what DontDestroyOnLoad kept; Awake runs once all is built.</summary>
		public static void Load(string level)
		{
			foreach (GameObject o in objects.Where(o => !Kept(o)).ToList())
				Remove(o);
			Application.loadedLevelName = level;
			Debug.Log("LoadLevel " + level);
			deferred = new List<MonoBehaviour>();
			scenes[level]();
			List<MonoBehaviour> built = deferred;
			deferred = null;
			foreach (MonoBehaviour b in built)
				Call(b, "Awake");
		}

		/// <summary>Builds a prefab for Resources.Load; it stays out of the scene and never wakes.</summary>
		public static void Prefab(Func<GameObject> build)
		{
			int before = objects.Count;
			deferred = new List<MonoBehaviour>();
			GameObject prefab = build();
			deferred = null;
			objects.RemoveRange(before, objects.Count - before);
			prefabs[prefab.name] = prefab;
		}

		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = c.CopyTo(copy);
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static bool Kept(GameObject o)
		{
			return o.keep || (o.transform.parent != null && Kept(o.transform.parent.gameObject));
		}

		static void Remove(GameObject o)
		{
			foreach (Transform child in o.transform.children.ToList())
				Remove(child.gameObject);
			objects.Remove(o);
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
			{
				b.StopAllCoroutines();
				Call(b, "OnDestroy");
			}
		}
	}
}
