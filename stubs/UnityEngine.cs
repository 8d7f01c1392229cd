// Plain stand-in for the Unity engine (UnityEngine.dll, part of the Unity editor and player, not served by any
// registry): the object model, the components and engine services that the scripts call, and the frame loop
// (Engine) that a host drives in place of the Unity player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive => !destroyed;

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool(Object o) => o is not null && o.alive;

		/// <summary>The object and its children go at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				Engine.doomed.Add(gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		/// <summary>
		/// A deep copy of the hierarchy, live in the scene, its root named "name(Clone)"; for a component, the
		/// clone's component of the same place.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Copy(null);
			copy.name = source.name + "(Clone)";
			return original is Component component ? copy.components[source.components.IndexOf(component)] : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform transform = (clone as GameObject)?.transform ?? ((Component)clone).transform;
			transform.position = position;
			transform.rotation = rotation;
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool kept;

		public string tag = "Untagged";

		public int layer;

		/// <summary>A new object is live in the scene; Engine.MakePrefab takes it out.</summary>
		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag).ToArray();

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer };
			transform.CopyTo(copy.transform, parent);
			foreach (Component component in components.Skip(1))
			{
				copy.components.Add(component.Clone(copy));
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool alive => gameObject.alive;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public GUITexture guiTexture => gameObject.guiTexture;

		public Component GetComponent(string type) => gameObject.GetComponent(type);

		/// <summary>A field-by-field copy for the object "to".</summary>
		internal virtual Component Clone(GameObject to)
		{
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = to;
			return clone;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);
		}

		internal override Component Clone(GameObject to)
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone(to);
			clone.started = false;
			return clone;
		}
	}

	public class Transform : Component
	{
		private Quaternion rotationInParent = Quaternion.identity;
		private Vector3? eulerAsSet;
		private Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Quaternion localRotation
		{
			get => rotationInParent;
			set
			{
				rotationInParent = value;
				eulerAsSet = null;
			}
		}

		/// <summary>As set, while the rotation has not changed otherwise (as Unity keeps them).</summary>
		public Vector3 localEulerAngles
		{
			get => eulerAsSet ?? localRotation.eulerAngles;
			set
			{
				localRotation = Quaternion.Euler(value);
				eulerAsSet = new Vector3(Quaternion.Wrap(value.x), Quaternion.Wrap(value.y), Quaternion.Wrap(value.z));
			}
		}

		public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition);
			set
			{
				Vector3 local = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
				Vector3 scale = up == null ? new Vector3(1, 1, 1) : up.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				Attach(value);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		/// <summary>The direct child of that name.</summary>
		public Transform Find(string name) => children.Find(c => c.name == name);

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}

		/// <summary>Turns about the object's own axes, in degrees.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		internal void Attach(Transform to)
		{
			up?.children.Remove(this);
			up = to;
			to?.children.Add(this);
		}

		internal void CopyTo(Transform copy, Transform parent)
		{
			copy.Attach(parent);
			copy.localPosition = localPosition;
			copy.localRotation = localRotation;
			copy.eulerAsSet = eulerAsSet;
			copy.localScale = localScale;
		}
	}

	public class Texture : Object
	{
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1);

		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone(GameObject to)
		{
			Renderer clone = (Renderer)base.Clone(to);
			clone.material = new Material { color = material.color, mainTexture = material.mainTexture };
			return clone;
		}
	}

	public class GUIText : Component
	{
		public string text = string.Empty;

		public Vector2 pixelOffset;
	}

	public class GUITexture : Component
	{
		public Color color = new Color(1, 1, 1);

		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;

		public bool freezeRotation;
	}

	/// <summary>A box collider: size in local units.</summary>
	public class Collider : Component
	{
		public bool isTrigger;

		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public static class Time
	{
		/// <summary>One fixed step a frame.</summary>
		public static float deltaTime => 0.02f;
	}

	/// <summary>Set by the host for one frame (keys, buttons) or while held (axes, mouse).</summary>
	public static class Input
	{
		public static Vector3 mousePosition;

		public static readonly HashSet<string> keysDown = new HashSet<string>();

		public static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(string name) => keysDown.Contains(name);

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	/// <summary>
	/// Records each control drawn in the frame for the host's screen; a host click at a point inside a control gives
	/// a text field the typed text, or flips a toggle.
	/// </summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();

		public static Vector2? click;

		public static string typed;

		private static bool Clicked(Rect r) => click is Vector2 p && p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;

		public static void Label(Rect position, string text)
		{
			drawn.Add($"Label {position} \"{text}\"");
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null && Clicked(position))
			{
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			}
			drawn.Add($"TextField {position} \"{text}\"");
			return text;
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			value ^= Clicked(position);
			drawn.Add($"Toggle {position} {(value ? "on" : "off")} \"{text}\"");
			return value;
		}
	}

	public static class Application
	{
		/// <summary>At the next frame every object not kept goes and the host's builder for that level runs.</summary>
		public static void LoadLevel(int index)
		{
			Engine.level = index;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	/// <summary>
	/// The Unity player's part, driven by the host: the live scene, the levels' builders, the frame loop and the
	/// scheduled Invokes.
	/// </summary>
	public static class Engine
	{
		/// <summary>Live objects in creation order; prefabs are not here.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();

		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();

		public static bool quit;

		internal static int level = -1;

		internal static double time;

		internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();

		internal static readonly List<GameObject> doomed = new List<GameObject>();

		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			doomed.Clear();
			levels.Clear();
			quit = false;
			level = -1;
			time = 0;
			Physics.Reset();
		}

		/// <summary>Takes the object and its children out of the live scene, to be copied by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
			{
				MakePrefab(child.gameObject);
			}
			return prefab;
		}

		/// <summary>One frame, in Unity's order; an exception in a callback is printed and the frame goes on.</summary>
		public static void Frame()
		{
			if (level >= 0)
			{
				Load();
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Main");
				Send(behaviour, "Start");
			}
			Broadcast("FixedUpdate");
			Physics.Step();
			Physics.MouseEvents();
			Broadcast("Update");
			foreach (var invoke in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.behaviour)
				{
					Send(invoke.behaviour, invoke.method);
				}
			}
			Broadcast("LateUpdate");
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			foreach (GameObject gameObject in doomed.ToList())
			{
				doomed.Remove(gameObject);
				if (!gameObject.destroyed)
				{
					Kill(gameObject);
				}
			}
			time += 0.02;
			Input.keysDown.Clear();
			Input.buttonsDown.Clear();
			GUI.click = null;
		}

		private static void Load()
		{
			int index = level;
			level = -1;
			foreach (GameObject gameObject in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
			{
				Kill(gameObject);
			}
			levels[index]();
		}

		private static void Kill(GameObject gameObject)
		{
			foreach (Transform child in gameObject.transform.children.ToList())
			{
				Kill(child.gameObject);
			}
			SendToAll(gameObject, "OnDestroy");
			gameObject.transform.Attach(null);
			gameObject.destroyed = true;
			objects.Remove(gameObject);
		}

		private static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
			{
				Send(behaviour, message);
			}
		}

		/// <summary>Sends a message to every behaviour of the object, as Unity's SendMessage.</summary>
		internal static void SendToAll(GameObject gameObject, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Send(behaviour, message, args);
			}
		}

		private static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine($"{behaviour.name}.{message}: {e.InnerException}");
			}
		}
	}
}
