/*
 * Stand-in for the Unity engine: not Unity, only the plain part of it that the game's scripts call.
 * Objects live in one loaded scene; EngineHost is the frame loop that a host (the example, the
 * tests) drives on simulated time: Start, FixedUpdate, trigger messages between box colliders,
 * Update, coroutines, then the frame's Destroy calls. Input is set by the host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>Takes effect at the end of the frame, as in the engine.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) EngineHost.pendingDestroy.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component =>
			EngineHost.Live().SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>Clones a GameObject with its components and their field values.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, as the cast throws for a component, unlike
			// Unity, which clones the component's object and returns the copy's component.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.components.Clear();
			// MemberwiseClone copies field values as they stand, so a field that points at the
			// original object or one of its components still points there in the copy, unlike
			// Unity, which redirects such references to the clone.
			foreach (var c in source.components) copy.components.Add(c.CloneFor(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			AddComponent<Transform>();
			EngineHost.scene.Add(this);
		}

		public bool activeSelf => active;
		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Wake();
			return c;
		}

		/// <summary>
		/// Only Awake is sent on activation, and no OnEnable or OnDisable is sent either way,
		/// unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			Wake();
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
		}

		internal void Wake()
		{
			if (!active || destroyed) return;
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				EngineHost.Send(b, "Awake");
			}
		}

		public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that was never defined gives null here, as an unused one does, unlike Unity, which
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Live().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public Camera camera => gameObject.camera;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component CloneFor(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 up => rotation * Vector3.up;

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			var move = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? rotation * move : move;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
	}

	public class Camera : Component
	{
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>Plainly: a screen point is measured in world units from the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
		public void SetColor(string property, Color value) => colors[property] = value;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>Legacy Animation: keeps the name of the clip that plays; clip plays by default.</summary>
	public class Animation : Component
	{
		public string clip;
		string playing;
		public void Play() => playing = clip;
		public void Play(string animation) => playing = animation;
		public bool IsPlaying(string animation) => (playing ?? clip) == animation;
	}

	/// <summary>
	/// Keeps parameters and triggers and the state that CrossFade sets. With no controller assets,
	/// it counts as in transition for the frame after a parameter or trigger changed value.
	/// </summary>
	public class Animator : Component
	{
		readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
		string state = "";
		int changedFrame = -2;

		public void SetInteger(string name, int value)
		{
			if (GetInteger(name) != value) changedFrame = EngineHost.frame;
			parameters[name] = value;
		}

		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? v : 0;
		/// <summary>
		/// A trigger is stored as the integer 1 and nothing resets it, unlike Unity, where a
		/// transition that uses a trigger consumes it.
		/// </summary>
		public void SetTrigger(string name) => SetInteger(name, 1);
		public bool GetBool(string name) => GetInteger(name) != 0;
		public void CrossFade(string stateName, float transitionDuration) => state = stateName;
		public bool IsInTransition(int layerIndex) => changedFrame == EngineHost.frame - 1;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) => this.state = state;
		public bool IsName(string name) => name == state;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
		internal virtual Vector2 extent => default;
		internal Vector2 min => (Vector2)transform.position - extent * 0.5f;
		internal Vector2 max => (Vector2)transform.position + extent * 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		/// <summary>
		/// The box stays axis-aligned and centred on the position whatever the rotation, unlike
		/// Unity's, which turns with its transform and can be offset.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 extent => size;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform => collider ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider;
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			var hits = RaycastAll(origin, direction, distance);
			return hits.Length > 0 ? hits[0] : default;
		}

		/// <summary>Nearest first; a collider that holds the origin is hit there, at distance 0.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			var d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (var c in EngineHost.Colliders())
			{
				float near = 0, far = distance;
				for (int i = 0; i < 2 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < c.min[i] || origin[i] > c.max[i]) far = -1;
						continue;
					}
					float t1 = (c.min[i] - origin[i]) / d[i], t2 = (c.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) hits.Add(new RaycastHit2D { collider = c, distance = near, point = origin + d * near });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
			EngineHost.Colliders().Where(c => Vector2.Distance(point, Vector2.Max(c.min, Vector2.Min(c.max, point))) <= radius).ToArray();
	}

	public enum KeyCode { Escape = 27 }

	/// <summary>Set by the host: the mouse buttons and keys held, and the mouse position.</summary>
	public static class Input
	{
		public static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		/// <summary>Kept by the frame loop, for GetKeyDown.</summary>
		internal static readonly HashSet<KeyCode> keysHeldLastFrame = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysHeld.Contains(key) && !keysHeldLastFrame.Contains(key);
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		/// <summary>One physics step and one update each frame, so both see the same step.</summary>
		public static float deltaTime => fixedDeltaTime;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) => min >= max ? min : generator.Next(min, max);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints, kept in memory for the process, unlike Unity, which keeps PlayerPrefs on disk
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	/// <summary>Loads scenes from the build's scene order (BuildScenes.txt beside the game).</summary>
	public static class Application
	{
		static readonly string[] scenes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "BuildScenes.txt"))
			.Select(l => l.Trim()).Where(l => l != "").ToArray();
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;
		public static string loadedLevelName { get; private set; }
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(string name) => Load(Array.IndexOf(scenes, name), name);
		public static void LoadLevel(int index) => Load(index, "#" + index);
		public static void OpenURL(string url) => openedURLs.Add(url);
		public static void Quit() => quitRequested = true;

		/// <summary>Scenes are not written, so a load empties the scene.</summary>
		static void Load(int index, string asked)
		{
			if (index < 0 || index >= scenes.Length)
			{
				Console.Error.WriteLine("Level " + asked + " couldn't be loaded: it is not in the build settings");
				return;
			}
			// The old scene is cleared at once, inside the calling frame, and no objects of the
			// new scene are made, while Unity completes a load in a later frame and builds its
			// objects.
			EngineHost.ClearScene();
			loadedLevel = index;
			loadedLevelName = scenes[index];
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>The frame loop, driven by the host. Not a Unity class.</summary>
	public static class EngineHost
	{
		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static int frame;
		internal static double now;

		/// <summary>Empties the scene, the input and the clock, and loads the first scene.</summary>
		public static void Reset()
		{
			frame = 0;
			now = 0;
			Input.buttonsHeld.Clear();
			Input.keysHeld.Clear();
			Input.keysHeldLastFrame.Clear();
			Application.openedURLs.Clear();
			Application.quitRequested = false;
			Application.LoadLevel(0);
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			frame++;
			now += Time.fixedDeltaTime;
			var behaviours = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			// FixedUpdate runs exactly once per frame, where Unity may run it zero or several
			// times depending on elapsed time.
			foreach (var b in behaviours) Send(b, "FixedUpdate");
			Triggers();
			foreach (var b in behaviours) Send(b, "Update");
			foreach (var r in routines.ToList())
			{
				routines.Remove(r);
				if (!r.owner || !r.owner.gameObject.active) continue;
				if (r.frame < frame && now >= r.resumeAt - 1e-4) Advance(r);
				else routines.Add(r);
			}
			foreach (var o in pendingDestroy.ToList())
			{
				if (o is GameObject go)
				{
					scene.Remove(go);
					go.MarkDestroyed();
				}
				else
				{
					((Component)o).gameObject.components.Remove((Component)o);
					o.destroyed = true;
				}
			}
			pendingDestroy.Clear();
			Input.keysHeldLastFrame.Clear();
			Input.keysHeldLastFrame.UnionWith(Input.keysHeld);
		}

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.fixedDeltaTime); n > 0; n--) Step();
		}

		/// <summary>Holds the left button for one frame over a world point, through Camera.main.</summary>
		public static void Click(Vector3 world)
		{
			Input.mousePosition = world - Camera.main.transform.position;
			Input.buttonsHeld.Add(0);
			Step();
			Input.buttonsHeld.Remove(0);
		}

		internal static IEnumerable<GameObject> Live() => scene.Where(g => g.active && !g.destroyed).ToList();

		internal static IEnumerable<Collider2D> Colliders() => Live().SelectMany(g => g.components.OfType<Collider2D>());

		internal static void ClearScene()
		{
			scene.ForEach(g => g.MarkDestroyed());
			scene.Clear();
			touching.Clear();
			routines.Clear();
			pendingDestroy.Clear();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
			Advance(new Routine { owner = owner, body = body });

		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				return;
			}
			r.frame = frame;
			r.resumeAt = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(r);
		}

		static void Triggers()
		{
			var colliders = Colliders().ToList();
			var overlapping = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					// No Rigidbody2D is needed for trigger messages here, unlike Unity, where one
					// of the two objects must have one.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
						&& a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
						overlapping.Add((a, b));
				}
			foreach (var (a, b) in overlapping.Where(p => !touching.Contains(p)).ToList()) Touch("OnTriggerEnter2D", a, b);
			foreach (var (a, b) in touching.Where(p => !overlapping.Contains(p)).ToList()) Touch("OnTriggerExit2D", a, b);
			touching = overlapping;
		}

		static void Touch(string message, Collider2D a, Collider2D b)
		{
			foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, b);
			foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, a);
		}

		/// <summary>Calls a message on an active script; what it throws is reported and the frame goes on.</summary>
		internal static void Send(MonoBehaviour target, string message, params object[] args)
		{
			if (!target || !target.gameObject.active) return;
			var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters().Length != args.Length) return;
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
