// Plain stand-in for the game engine (namespace UnityEngine): objects and the components that the
// scripts use. Nothing is drawn, simulated or heard; each member keeps the state the scripts read.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661 // == follows the engine: a destroyed object equals null
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Gone { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.Gone; }

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only a GameObject can be passed in this stub; Unity also instantiates a component,
		/// cloning its object and returning the clone's matching component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object obj)
		{
			// A component passed here is ignored in this stub, unlike Unity, which removes that
			// component from its object.
			if (obj is GameObject gameObject)
			{
				Engine.destroyQueue.Add(gameObject);
			}
		}

		public override string ToString() { return name; }
	}
#pragma warning restore 660, 661

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.scene.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// No OnEnable or OnDisable is sent in this stub, unlike Unity, which sends them when
		/// activation changes.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		internal Component Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
			return component;
		}

		// Calls the method of that name, private or not, on each of the object's scripts.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
				{
					Engine.Call(behaviour, methodName, value);
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		internal override bool Gone { get { return destroyed || owner.destroyed; } }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		// The copy that Instantiate gives this component, before its references are pointed at
		// the copied object's own parts.
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { behaviour = this, method = methodName, due = Engine.clock + time });
		}

		// A new script as the engine makes one, with the serialized (public) fields copied.
		internal override Component Copy()
		{
			// Only public fields are copied in this stub; Unity also copies private fields marked
			// SerializeField.
			Component copy = (Component)Activator.CreateInstance(GetType());
			foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				field.SetValue(copy, field.GetValue(this));
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		// Rotations are not combined down the hierarchy: rotation and localRotation are one value.
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		/// <summary>
		/// Parent rotation and scale are ignored in this stub, unlike Unity, where a child's world
		/// position applies them to its local position.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keep = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = keep;
			}
		}

		public Transform GetChild(int index) { return children[index]; }

		// Moves along the transform's own axes.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName = "Default";

		internal override Component Copy()
		{
			Renderer copy = (Renderer)MemberwiseClone();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying never turns back to false here, unlike Unity, where it does once playback
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class Rigidbody2D : Component
	{
		public bool fixedAngle;
		public bool isKinematic;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class ParticleEmitter : Component
	{
	}

	public class GUIStyle
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}

		// Orthographic: orthographicSize is half the screen's height in world units.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel,
				eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
		}
	}
}
