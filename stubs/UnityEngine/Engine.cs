// Plain stand-in for the game engine: the frame as the engine runs it, and the handles the host
// (the example and the tests) drives it with. Scene files, the hit test and physics are not rebuilt:
// the host builds each scene in code, names the object a press lands on and says what touches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour behaviour;
			public string method;
			public double due;
		}

		class Contact
		{
			public GameObject a, b;
			public bool begun;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Contact> contacts = new List<Contact>();
		internal static double clock;
		internal static string levelToLoad;

		// The last address given to Application.OpenURL.
		public static string openedUrl;

		// Code that builds the level's objects, as its scene file would.
		public static void AddScene(string level, Action build) { scenes[level] = build; }

		// The object becomes an asset under the Resources path: out of the scene, not updated.
		public static void AddPrefab(string path, GameObject prefab)
		{
			foreach (GameObject part in Tree(prefab))
			{
				scene.Remove(part);
			}
			prefabs[path] = prefab;
		}

		public static void Pointer(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void Button(bool held) { Input.button = held; }

		public static void Key(KeyCode key, bool held)
		{
			if (held) Input.keys.Add(key); else Input.keys.Remove(key);
		}

		// A press and a release of the button on the object; its scripts hear of them only while
		// it is active and its collider is enabled.
		public static void Press(GameObject target) { Button(true); Hit(target, "OnMouseDown"); }
		public static void Release(GameObject target) { Button(false); Hit(target, "OnMouseUp"); }

		static void Hit(GameObject target, string message)
		{
			Collider2D collider = target.GetComponent<Collider2D>();
			if (target.activeInHierarchy && collider != null && collider.enabled)
			{
				target.SendMessage(message);
			}
		}

		public static void Touch(GameObject a, GameObject b) { contacts.Add(new Contact { a = a, b = b }); }
		/// <summary>
		/// Parting sends no OnCollisionExit2D in this stub, unlike Unity, which sends it when two
		/// colliders stop touching.
		/// </summary>
		public static void Part(GameObject a, GameObject b) { contacts.RemoveAll(c => c.a == a && c.b == b || c.a == b && c.b == a); }

		public static void Frame(float seconds)
		{
			clock += seconds;
			Time.deltaTime = seconds;
			// Awake and OnEnable are never called in this stub, unlike Unity, which calls them as
			// a script is created or enabled; only Start runs here, in the first frame the
			// script's object is active.
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			// FixedUpdate runs once per frame whatever the step in this stub, unlike Unity, which
			// runs it on a fixed timestep, zero or more times a frame.
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				Call(behaviour, "FixedUpdate", null);
			}
			contacts.RemoveAll(c => c.a == null || c.b == null);
			foreach (Contact contact in contacts.ToArray())
			{
				string message = contact.begun ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				contact.begun = true;
				contact.a.SendMessage(message, new Collision2D { gameObject = contact.b });
				contact.b.SendMessage(message, new Collision2D { gameObject = contact.a });
			}
			// LateUpdate is never called in this stub, unlike Unity, which calls it after each
			// Update.
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				Call(behaviour, "Update", null);
			}
			Pending next;
			while ((next = invokes.Where(p => p.due <= clock).OrderBy(p => p.due).FirstOrDefault()) != null)
			{
				invokes.Remove(next);
				Call(next.behaviour, next.method, null);
			}
			while (destroyQueue.Count > 0)
			{
				GameObject gone = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (scene.Contains(gone))
				{
					Remove(gone);
				}
			}
			Input.buttonBefore = Input.button;
			Input.keysBefore.Clear();
			Input.keysBefore.UnionWith(Input.keys);
			if (levelToLoad != null)
			{
				Load(levelToLoad);
			}
		}

		// Each enabled script of the scene's active objects, started or still to start.
		static List<MonoBehaviour> Behaviours(bool started)
		{
			return scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
				.Where(b => b.enabled && b.started == started).ToList();
		}

		internal static void Call(MonoBehaviour behaviour, string method, object value)
		{
			if (behaviour.Gone || !behaviour.gameObject.activeInHierarchy)
			{
				return;
			}
			MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
			{
				found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		static List<GameObject> Tree(GameObject root)
		{
			var all = new List<GameObject> { root };
			foreach (Transform child in root.transform.children)
			{
				all.AddRange(Tree(child.gameObject));
			}
			return all;
		}

		static void Remove(GameObject gone)
		{
			List<GameObject> parts = Tree(gone);
			foreach (GameObject part in parts)
			{
				part.SendMessage("OnDestroy");
			}
			foreach (GameObject part in parts)
			{
				part.destroyed = true;
				scene.Remove(part);
			}
			invokes.RemoveAll(p => p.behaviour.Gone);
			if (gone.transform.parent != null)
			{
				gone.transform.parent.children.Remove(gone.transform);
			}
		}

		static void Load(string level)
		{
			levelToLoad = null;
			foreach (GameObject root in scene.Where(o => o.transform.parent == null).ToList())
			{
				Remove(root);
			}
			scene.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			contacts.Clear();
			Application.loadedLevelName = level;
			Action build;
			if (scenes.TryGetValue(level, out build))
			{
				build();
			}
		}

		// Instantiate: the whole object, with references inside it pointing at the copy's own parts.
		internal static GameObject Copy(GameObject original)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
			{
				foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue(behaviour);
					if (value is Object reference)
					{
						field.SetValue(behaviour, Mapped(reference, copies));
					}
					else if (value is Object[] list)
					{
						Array copied = Array.CreateInstance(list.GetType().GetElementType(), list.Length);
						for (int i = 0; i < list.Length; i++)
						{
							copied.SetValue(Mapped(list[i], copies), i);
						}
						field.SetValue(behaviour, copied);
					}
				}
			}
			return copy;
		}

		static Object Mapped(Object reference, Dictionary<Object, Object> copies)
		{
			Object copy;
			return !ReferenceEquals(reference, null) && copies.TryGetValue(reference, out copy) ? copy : reference;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Where(c => c is not Transform))
			{
				copies[component] = copy.Attach(component.Copy());
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		// Empties the scene, the registries, PlayerPrefs, time and input.
		public static void Reset()
		{
			scene.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			prefabs.Clear();
			scenes.Clear();
			contacts.Clear();
			PlayerPrefs.DeleteAll();
			clock = 0;
			Time.deltaTime = 0;
			levelToLoad = null;
			openedUrl = null;
			Application.loadedLevelName = null;
			Input.keys.Clear();
			Input.keysBefore.Clear();
			Input.button = Input.buttonBefore = false;
			Input.mousePosition = Vector3.zero;
		}
	}
}
